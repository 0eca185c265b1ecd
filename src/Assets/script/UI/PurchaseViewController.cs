/*
 * Drives a chain of purchase dialogs for one in-game transaction. It decides which dialog to show,
 * routes 3D button presses according to which dialog is active, and passes purchases to MainClass.
 * Stacking of dialogs is left to a DialogManager, and outcomes reach controllerDelegate through
 * SendMessage, where a receiver is optional. init must run before showDialog or any button press,
 * because it creates the transaction those paths read and subscribes to store results; OnDisable
 * removes that subscription. While a store purchase is pending, pauseDialog makes every button
 * press be ignored until purchaseReturn arrives.
 */
using UnityEngine;

public class PurchaseViewController : MonoBehaviour
{
	// Singleton
	public static PurchaseViewController sharedInstance;
	private MainClass mainClass;
	
	// Interface	
	public MonoBehaviour controllerDelegate;

	// Dialog
	public GameObject pauseDialogPanel;
	/// <summary>
	/// When true, dialogGUI3DButtonPressEnd returns at once; only pauseDialog and unpauseDialog
	/// change it.
	/// </summary>
	public bool isPausingDialog;
	public DialogManager dialogManager = new DialogManager();
	
	// Buy
	public GameObject buyDialog;
	public GameObject buyByCoinButton;
	public GameObject buyByCPButton;
	public GameObject buyCancelButton;

	// Buy CP
	public GameObject buyCPDialog;
	public GameObject buyCPButton4;
	public GameObject buyCPButton1;
	public GameObject buyCPButton2;
	public GameObject buyCPButton3;
	public GameObject buyCPCancelButton;

	// Buy Warning
	public GameObject buyWarningDialog;
	public GameObject buyWarningCPButton;
	public GameObject buyWarningCancelButton;
	public GameObject buyWarningGetFreeCoinButton;
	public GameObject buyWarningTitle;
	
	// Buy Confirmation
	public GameObject buyConfirmationDialog;
	public GameObject buyConfirmationConfirmButton;
	public GameObject buyConfirmationCancelButton;
	public GameObject buyConfirmationCoinIcon;
	public GameObject buyConfirmationCPIcon;
	public TextMesh buyConfirmationPrice;
	public TextMesh buyConfirmationCurrent;

	// No Coin
	public GameObject noCoinDialog;
	public GameObject gotoMarketingButton;
	public GameObject gotoLapModeButton;
	public GameObject noCoinOKButton;
	
	// Thank
	public GameObject thankDialog;
	public GameObject thankConfirmButton;
	public TextMesh thankDialogMsg;

	// Message
	public GameObject messageDialog;
	public GameObject messageConfirmButton;
	public TextMesh messageDialogTitle;
	public TextMesh messageDialogLabel;
	
	
	/// <summary>
	/// Local y positions for the buy button in the warning dialog; updateEarnBtn picks one
	/// depending on whether the offer wall is on.
	/// </summary>
	public float yPos_enableFreeEarnFreeBtn_buyCP;
	public float yPos_disableFreeEarnFreeBtn_buyCP;
	
	// Data (in-game)
	public InGameTransaction transaction;
	/// <summary>
	/// Currency for the confirmation step; the confirm button charges in whatever currency this
	/// holds at that moment.
	/// </summary>
	public CurrencyType selectedCurrencyType;

	void Awake () {
		sharedInstance = this;
		mainClass = MainClass.sharedInstance;
		
		// Added in Awake and removed only in OnDestroy, so the earn-button layout keeps following
		// status fetches even while this component is disabled.
		ComponentController.StatusFetched += onComponentStatusFetched;
	}
	
	public void init() {
		initPurchase();
	}
	
	/// <summary>
	/// Only the store-result subscription is dropped here; init adds it back, so re-enabling needs
	/// another init call before store results arrive again.
	/// </summary>
	void OnDisable() {
		endPurchase();
	}
	
	void OnDestroy() {
		ComponentController.StatusFetched -= onComponentStatusFetched;
	}
	
	private void didHideAllDialog() {
		if (controllerDelegate != null ) {
			controllerDelegate.SendMessage("purchaseDialogDidHideAllDialog", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void didTransactionUpdate() {
		if (controllerDelegate != null ) {
			controllerDelegate.SendMessage("purchaseDialogDidTransactionUpdate", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void didPurchaseSuccess() {
		if (controllerDelegate != null ) {
			controllerDelegate.SendMessage("purchaseDialogDidPurchaseSuccess", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void Start() {
		updateEarnBtn();
	}
	
	private void updateEarnBtn() {
		// With the offer wall on, the buy button moves and the earn-free button is shown; a
		// BoxCollider is added only when none exists, so repeated calls never stack colliders.
		if(ComponentController.IsOn_OfferWall) {
			buyWarningCPButton.transform.localPosition = new Vector3(buyWarningCPButton.transform.localPosition.x, yPos_enableFreeEarnFreeBtn_buyCP, buyWarningCPButton.transform.localPosition.z);
			buyWarningGetFreeCoinButton.GetComponent<EarnFreeCPButton>().showButton();
			
			if(buyWarningGetFreeCoinButton.GetComponent<BoxCollider>()==null)  buyWarningGetFreeCoinButton.AddComponent<BoxCollider>();
		}
		else {
			// With it off, only the buy button moves; the earn-free button is left in whatever
			// state it had.
			buyWarningCPButton.transform.localPosition = new Vector3(buyWarningCPButton.transform.localPosition.x, yPos_disableFreeEarnFreeBtn_buyCP, buyWarningCPButton.transform.localPosition.z);
		}
	}
	
	private void onComponentStatusFetched(bool succeed) {
		// A failed fetch keeps the current layout.
		if(succeed) updateEarnBtn();
	}
	
	public void showDialog(GameObject dialog) {
		// A request for buyDialog is redirected when the transaction allows only one currency:
		// e.g. a transaction that cannot use coins goes to the CP confirmation if affordable, else
		// to the warning dialog. When both currencies are allowed, buyDialog itself is shown.
		bool isDisplayPurchase = false;
		if(dialog==buyDialog) {
			if (!transaction.canBePurchasedWithCoin()) {
				selectedCurrencyType = CurrencyType.CarPoint;
				if(!mainClass.canIssuePurchase(transaction, selectedCurrencyType)) {
					Debug.Log("no enough pt");
					dialog = buyWarningDialog;
					buyWarningTitle.GetComponent<TextMesh>().text = "You don't have enough coins!";
				}
				else {
					// Labels are filled before the dialog opens, so it shows the current balance
					// and price at once.
					buyConfirmationCurrent.text = string.Empty + mainClass.currentSaveData.carPoint;
					buyConfirmationPrice.text = string.Empty + transaction.totalCPPrice();
					dialog = buyConfirmationDialog;
					
					isDisplayPurchase = true;
				}
			}
			else if (!transaction.canBePurchasedWithCP()) {
				selectedCurrencyType = CurrencyType.Coin;
				if(!mainClass.canIssuePurchase(transaction, selectedCurrencyType)) {
					Debug.Log("no enough coin");
					dialog = noCoinDialog;
					buyWarningTitle.GetComponent<TextMesh>().text = "You don't have enough coins!";
				}
				else {
					buyConfirmationCurrent.text = string.Empty + mainClass.currentSaveData.coins;
					buyConfirmationPrice.text = string.Empty + transaction.totalCoinPrice();
					dialog = buyConfirmationDialog;
					
					isDisplayPurchase = true;
				}
			}
		}
		
		// Analytics event for entering the warning view, whichever path led here.
		if(dialog == buyWarningDialog) {
			FlurryController.LogEvent("Buy/Earn CP View - Enter,", "Scene", Application.loadedLevelName);
		}
		
		dialogManager.showDialog(dialog);
		
		// Icons are switched after showing, and only when this method itself chose the
		// confirmation dialog.
		if(isDisplayPurchase) { setIsCoin(selectedCurrencyType == CurrencyType.Coin); }
	}

	/// <summary>
	/// One hide goes to dialogManager; the delegate is told only once no dialog is left showing.
	/// </summary>
	public void hideDialog() {
		dialogManager.hideDialog();
		if(!dialogManager.isShowingDialog()) {
			didHideAllDialog();
		}
	}

	/// <summary>
	/// The delegate is notified even if nothing was showing.
	/// </summary>
	public void hideAllDialog() {
		dialogManager.hideAllDialog();
		
		didHideAllDialog();
	}
	
	public void pauseDialog() {
		isPausingDialog = true;
		pauseDialogPanel.SetActiveRecursively(true);
	}
	
	public void unpauseDialog() {
		isPausingDialog = false;
		pauseDialogPanel.SetActiveRecursively(false);
	}
	
	// Delegate
	public void dialogGUI3DButtonPressEnd(GameObject button) {
		// Dialogs are checked in a fixed order (buy, warning, confirmation, thank, buy-CP,
		// message, no-coin), and only the first active one handles the press.
		if (isPausingDialog) return;

		if(buyDialog.active) {
			if (button.gameObject == buyByCoinButton) {
				selectedCurrencyType = CurrencyType.Coin;
				// Same affordability test as showDialog, but here the player chose the currency.
				if(!mainClass.canIssuePurchase(transaction, selectedCurrencyType)) {
					Debug.Log("no enough money");
					buyWarningTitle.GetComponent<TextMesh>().text = "You don't have enough coins!";
					showDialog(noCoinDialog);
				}
				else {
					buyConfirmationCurrent.text = string.Empty + mainClass.currentSaveData.coins;
					buyConfirmationPrice.text = string.Empty + transaction.totalCoinPrice();
					showDialog(buyConfirmationDialog);
					
					setIsCoin(true);
				}
			}
			else if (button.gameObject == buyByCPButton) {
				selectedCurrencyType = CurrencyType.CarPoint;
				if(!mainClass.canIssuePurchase(transaction, selectedCurrencyType)) {
					buyWarningTitle.GetComponent<TextMesh>().text = "You don't have enough coins!";
					showDialog(buyWarningDialog);
				}
				else {
					buyConfirmationCurrent.text = string.Empty + mainClass.currentSaveData.carPoint;
					buyConfirmationPrice.text = string.Empty + transaction.totalCPPrice();
					showDialog(buyConfirmationDialog);

					setIsCoin(false);
				}
			}
			else if (button.gameObject == buyCancelButton) {
				hideDialog();
			}
		}
		else if(buyWarningDialog.active) {
			if (button.gameObject == buyWarningGetFreeCoinButton) {
				Debug.Log("getFreeCoinButton");
				FlurryController.LogEvent("Buy/Earn CP View - Click Earn Free", "Scene", Application.loadedLevelName);
				if(!mainClass.showTapjoyOffers()) {
					messageDialogTitle.text = "Cannot Process";
					messageDialogLabel.text = "Fail to connect to TapJoy";
					showDialog(messageDialog);
				}
			}
			else if (button.gameObject == buyWarningCPButton) {
				showBuyCPPanel();
			}
			else if (button.gameObject == buyWarningCancelButton) {
				FlurryController.LogEvent("Buy/Earn CP View - Cancel", "Scene", Application.loadedLevelName);
				hideDialog();
			}
		}
		else if(buyConfirmationDialog.active) {
			// Exp state is sampled before issuePurchase runs, so the thank message can depend on
			// how things stood before buying.
			bool isGetItemExpBef = false;
			bool isGetBuildingExpBef = false;
			
			
			if(transaction.purchaseType == PurchaseType.PartsItem) {
				isGetItemExpBef = mainClass.isGetItemExp(transaction);
				
			}
			if(transaction.purchaseType == PurchaseType.Building) {
				isGetBuildingExpBef = mainClass.isGetBuildingExp(transaction);
			}
			
			if (button.gameObject == buyConfirmationConfirmButton) {
				
				// A speed-up whose marketing choice has already finished closes all dialogs
				// without charging anything.
				if(transaction.purchaseType == PurchaseType.MarketingSpeedUp && 
					mainClass.isMarketingChoiceFinished(transaction.marketingChoiceType)) {
					Debug.Log("Marketing Already Finished");
					hideAllDialog();
					return;
				}
				
				// On success issuePurchase already runs hideAllDialog, so the thank dialog below
				// opens on an emptied stack.
				issuePurchase(selectedCurrencyType);
				
				if(transaction.purchaseType == PurchaseType.PartsItem) {
					// When boughtItemExp returns zero, thankDialogMsg keeps whatever text it held
					// before.
					if(mainClass.boughtItemExp(transaction) != 0) {
						if(!isGetItemExpBef) {
							thankDialogMsg.text = "";
						}
						else {
							thankDialogMsg.text = "Oh Yeah!\nYou gathered\nmore exps…\nLap Mode More!\nOh Yeah!\n";
						}
						
					}
			
					// Runs after every parts-item purchase, whatever the exp outcome.
					CreateCarViewController.OnTutorialMaskStateEnd();
				}
				else if(transaction.purchaseType == PurchaseType.Building) {
					Debug.Log(mainClass.boughtBuildingExp(transaction));
					Debug.Log(isGetBuildingExpBef);
					if(mainClass.boughtBuildingExp(transaction) != 0) {
						if(!isGetBuildingExpBef) {
							thankDialogMsg.text = "";
						}
						else {
							thankDialogMsg.text = "Oh Yeah\nYour Coins are Melting\nGo Lap More!";
						}
					}
				}
				else {
					thankDialogMsg.text = "Thank you!";
				}
				
				showDialog(thankDialog);
			}
			else if (button.gameObject == buyConfirmationCancelButton) {
				hideDialog();
			}
		}
		else if(thankDialog.active) {
			if (button.gameObject == thankConfirmButton) {
				hideAllDialog();
			}
		}
		else if(buyCPDialog.active) {
			// Button 4 maps to product index 0, and buttons 1 to 3 map to indices 1 to 3. Each one
			// pauses the dialogs until purchaseReturn answers.
			if (button.gameObject == buyCPButton4) {
				mainClass.purchaseProduct(0);
				
				pauseDialog();
			}
			else if (button.gameObject == buyCPButton1) {
				mainClass.purchaseProduct(1);
				
				pauseDialog();
			}
			else if (button.gameObject == buyCPButton2) {
				mainClass.purchaseProduct(2);
				
				pauseDialog();
			}
			else if (button.gameObject == buyCPButton3) {
				mainClass.purchaseProduct(3);
				
				pauseDialog();
			}
			else if (button.gameObject == buyCPCancelButton) {
				hideDialog();
			}
		}
		else if(messageDialog.active) {
			if (button.gameObject == messageConfirmButton) {
				hideDialog();
			}
		}
		else if(noCoinDialog.active) {
			if (button.gameObject == noCoinOKButton) {
				hideDialog();
			}
			else if (button.gameObject == gotoMarketingButton) {
				GarageViewController.LoadAndShowMarketing();
			}
			else if (button.gameObject == gotoLapModeButton && Application.loadedLevelName != "FreeModeSelection") {
				LoadScene.LoadLevel("FreeModeSelection");
			}
		}
	}
	
	public void showBuyCPPanel() {
		FlurryController.LogEvent("Buy/Earn CP View - Click Buy", "Scene", Application.loadedLevelName);
		showDialog(buyCPDialog);
	}
	
	private void setIsCoin(bool isCoin) {
		// Exactly one of the two currency icons ends up active.
		buyConfirmationCoinIcon.SetActiveRecursively(isCoin);
		buyConfirmationCPIcon.SetActiveRecursively(!isCoin);
	}
	
	// Purchase	
	private void initPurchase() {
		// Removing before adding keeps a single subscription, however often init is called.
		mainClass.purchaseReturn -= purchaseReturn;
		mainClass.purchaseReturn += purchaseReturn;
		mainClass.updateProfileBar();
		
		// Any earlier transaction keeps its showPrice handler attached; showPrice ignores it
		// because it is no longer the current one.
		transaction = new InGameTransaction();
		transaction.onUpdate += showPrice;
	}
	
	private void endPurchase() {
		mainClass.purchaseReturn -= purchaseReturn;
	}
	
	// Delegate
	private void purchaseReturn(string result) {
		// Unpausing comes first, so the dialogs respond again whatever the result.
		unpauseDialog();
		
		// An empty result means success and closes every dialog; any other string shows a failure
		// message chosen by platform.
		if(result == string.Empty) {
			hideAllDialog();
		}
		else {
			messageDialogTitle.text = "Cannot Process";
			if(Application.platform == RuntimePlatform.Android) {
				messageDialogLabel.text = "Fail to connect to Android Market";
			}
			else {
				messageDialogLabel.text = "Fail to connect to iTunes Store";
			}
			showDialog(messageDialog);
		}
	}
	
	private void issuePurchase(CurrencyType ct) {
		// Only on success is the transaction completed, the delegate told, and all dialogs closed;
		// a refusal just logs and leaves the dialogs open.
		if(mainClass.issuePurchase(transaction, ct)) {
			transaction.completePurchase();
			didPurchaseSuccess();
			
			hideAllDialog();
		}
		else {
			Debug.Log("purchase error");
		}
	
	}
	
	// Delegate
	private void showPrice(InGameTransaction t) {
		// Updates from transactions replaced by a later init are dropped.
		if (t != transaction) return;
		
		didTransactionUpdate();
	}
}
