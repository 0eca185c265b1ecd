/*
 * Shows a scrollable list of marketing-choice buttons. Start builds one prefab button per choice
 * from MainClass data, places the buttons in a ScrollBar, and starts a coroutine that refreshes
 * timers and level locks every second while the view is shown. Input follows only the first finger
 * down and runs through an InputMode state that decides whether drags scroll the list and which
 * handler receives GUI3D button releases. Pressing a choice opens the shared
 * PurchaseViewController's buy or message dialog, or the local cancel/speed-up dialog. Purchase
 * callbacks then refresh the affected button.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MarketingViewController : UIViewController
{
	public static MarketingViewController Instance;
	/// <summary>
	/// Stored as a fraction of screen width, and OnTouchMoved multiplies it back by Screen.width,
	/// so the effective drag threshold is 5 pixels. The static initializer reads Screen.width once,
	/// when the class is first used.
	/// </summary>
	public static float draggingGestureThreshold = 5f / Screen.width;
	/// <summary>
	/// Height used to convert pixel deltas into scroll units in Start and to size the scroll area
	/// in selectMarketingChoicePage.
	/// </summary>
	public static float gui3DScreenHeight = 10;
	public static int scrollBarItemCountPerPage = 2;
	private float scrollBarSensitivity;
	/// <summary>
	/// Static, so it outlives this view. It is set when the cancel dialog opens and cleared by that
	/// dialog's cancel button, by cancelMarketing, or by a successful speed-up purchase.
	/// </summary>
	public static bool IsInCancelInstantAttempt = false;
	
	private MainClass mainClass;
	
	/// <summary>
	/// Dialog and Pause ignore drags. gui3DButtonPressEnd handles releases only in Normal and
	/// Dialog, so releases during a drag are dropped.
	/// </summary>
	private enum InputMode {
		Normal,
		DragingMenu,
		Dialog,
		Pause,
	};
	private InputMode inputMode;
	
	/// <summary>
	/// When set, this view is hosted: Start leaves GUI3DButton.buttonDelegate alone, and quitting
	/// is reported to the host by SendMessage instead of loading Garage.
	/// </summary>
	public MonoBehaviour controllerDelegate;
	
	public GameObject quitButton;
	
	public GameObject normalUI;
	public GameObject scrollUpIcon;
	public GameObject scrollDownIcon;
	public GameObject scrollBar;
	
	public Texture menuBtnTex;
	public Texture menuBtnOnTex;
	public Texture powerOnTex;
	public Texture creativityOnTex;
	public Texture lookOnTex;
	
	private enum MenuType {
		MarketingChoice,
		MarketingTemplate,
	};
	
	private MenuType menuType;
	private ScrollBar scrollBarController;

	/// <summary>
	/// Starts true. It gates Update and the once-a-second refresh, so a hidden view does no
	/// per-frame or timer work.
	/// </summary>
	private bool isShowing = true;
	/// <summary>
	/// -1 means no finger is tracked; only the finger stored here can scroll or end a drag.
	/// </summary>
	private int firstTouchID = -1;
	
	/// <summary>
	/// Index of the choice last pressed in the list. The cancel dialog, cancelMarketing and
	/// purchase callbacks all act on it after the press.
	/// </summary>
	private int marketingChoiceType;
	
	/// <summary>
	/// The position in this list is used directly as the choice ID throughout, so items must stay
	/// in choice order.
	/// </summary>
	private List<GameObject> menuButtons = new List<GameObject>();
	/// <summary>
	/// Per choice, true while its button shows the in-use layout, with a car assigned, countdown
	/// and no price.
	/// </summary>
	private bool[] isDisplayingUsedMCMenu;
	
	public GameObject speedUpMarketingButton;
	public TextMesh tm_speedUpMarketingCoinNeeded;
	
	private int displayingLevel;

	//for cancel marketing do not need to use PurchaseViewController
	public GameObject cancelDialog;
	public GameObject cancelConfirmButton;
	public GameObject cancelCanelButton;
	
	private PurchaseViewController pvc;
	
	/// <summary>
	/// Drives only the local cancel dialog; purchase dialogs go through pvc's own dialog manager.
	/// </summary>
	private DialogManager dialogManager = new DialogManager();
	
	private void Awake()
	{
		// Set in Awake so Instance is already available when other scripts run their Start.
		Instance = this;
	}	
		
	public void Start() 
	{
		mainClass = MainClass.sharedInstance;
		// Converts one pixel of drag into scroll units; on a 640-pixel-high screen it is 10 / 640
		// × 1.5 ≈ 0.0234.
		scrollBarSensitivity = (gui3DScreenHeight / Screen.height)*1.5f;
		// Reset on each Start because a static value would otherwise carry over from an earlier
		// scene.
		IsInCancelInstantAttempt = false;

        // Without a host, this controller takes the GUI3D button callbacks itself and sets the
        // popup content offset for this scene.
        if (controllerDelegate == null)
        {
		    GUI3DButton.buttonDelegate = this;
            Popup3DManager.Popup3DTemplateContentLocalPos[Application.loadedLevelName] = new Vector3(0, 0.1f, 0);
        }
		
		initMenu();
		initPurchaseDialog();
        
        // The host is told only after the menu and purchase dialog exist, so it receives a fully
        // built view.
        if (controllerDelegate != null)
        {
            controllerDelegate.SendMessage("marketingViewControllerDidLoad", this);
        }
	}

	public override void Update()
	{
		// While hidden, both base touch processing and the scroll-arrow updates are skipped.
		if (isShowing )
		{
			base.Update();
		    updateMenu();
		}
	}
	
	public void loadScene(string sceneName)
	{
		// Tour is loaded through Tour.LoadTourScene in Commercial mode with fixed arguments; any
		// other name loads directly.
		if (sceneName == "Tour")
		{
			Tour.LoadTourScene("0", "c_0", TourMode.Commercial);
		}
		else 
		{
			LoadScene.LoadLevel(sceneName);
		}
	}
	
	public override void OnTouchBegan(UITouch touch)
	{
		// Only the first finger down is tracked; further fingers are ignored until that one lifts.
		if(firstTouchID == -1)
		{
			firstTouchID = touch.fingerId;
		}
	}
	
	public override void OnTouchMoved(UITouch touch)
	{
		
		if(firstTouchID == touch.fingerId)
		{
			// Drags do nothing while a purchase dialog or a 3D popup is showing.
			if (!pvc.dialogManager.isShowingDialog() && !Popup3DManager.IsShowingPopup())
			{
				
				switch (inputMode)
				{
					case InputMode.Normal:
						// In Normal mode, a single move event longer than the 5-pixel threshold
						// switches to dragging; for example, a 3-pixel move is ignored and an
						// 8-pixel move starts a drag.
						if( Mathf.Abs(touch.deltaPosition.magnitude) > draggingGestureThreshold*Screen.width )
						{
							normalOnTouchDrag(touch);
						}
						break;
					case InputMode.DragingMenu:
						// Only the vertical delta scrolls the list, in raw pixels; ScrollBar
						// received the pixel-to-unit sensitivity in setup.
						scrollBarController.moveTargetScrollPos(touch.deltaPosition.y);	
						break;
					default:
						break;
				}
			}
		}
	}
	
	public void normalOnTouchDrag(UITouch touch)
	{
		
		inputMode = InputMode.DragingMenu;
	}
	public override void OnTouchEnded(UITouch touch)
	{
		deregisterTouch(touch);
	}
	
	public override void OnTouchCanceled(UITouch touch)
	{
		deregisterTouch(touch);
	}
	
	protected void deregisterTouch(UITouch touch)
	{
		// Lifting or cancelling the tracked finger ends any drag and frees tracking for the next
		// touch; other fingers are ignored.
		if(touch.fingerId == firstTouchID)
		{
			switch (inputMode)
			{
				case InputMode.DragingMenu:
					inputMode = InputMode.Normal;
					break;
				default:
					break;
			}
			firstTouchID = -1;
		}
	}
	
	
	public void gui3DButtonPressBegin(GameObject sender)
	{
		// Nothing happened for now
	}
	
	/// <summary>
	/// In Normal mode, every release goes to both the list handler and the purchase dialog handler,
	/// and each ignores buttons that are not its own.
	/// </summary>
	public void gui3DButtonPressEnd(GameObject sender)
	{
		switch (inputMode)
		{
			case InputMode.Normal:
				menuGUI3DButtonPressEnd(sender);
				purchaseDialogGUI3DButtonPressEnd(sender);
				break;
			case InputMode.Dialog:
				dialogGUI3DButtonPressEnd(sender);
				break;
			default:
				break;
		}	
	}
	
	public void gui3DButtonPressCancel(GameObject sender)
	{
		// Nothing happened for now
	}
		
	public void showView()
	{
		// The popup offset is 0.1 while this view shows and 0.04 after hideView.
		Popup3DManager.Popup3DTemplateContentLocalPos[Application.loadedLevelName] = new Vector3(0, 0.1f, 0);
		isShowing = true;
		normalUI.SetActiveRecursively(true);
		// Refreshes every button before scrolling back to the start, so timers and locks are
		// current as soon as the view reappears.
		updateMCMenuItems();
		scrollBarController.resetScrolling();
		FlurryController.LogEvent("Scene Visit", "Scene", "Marketing View");
	}
	
	public void hideView()
	{
		Popup3DManager.Popup3DTemplateContentLocalPos[Application.loadedLevelName] = new Vector3(0, 0.04f, 0);
		isShowing = false;
		normalUI.SetActiveRecursively(false);
	}
	
	private void showDialog(GameObject dialog)
	{
		inputMode = InputMode.Dialog;
		dialogManager.showDialog(dialog);
	}
	
	private void hideDialog()
	{
		dialogManager.hideDialog();
		
		// We only release our hold on the input from the game mode if the dialog manager
		// says that it has finished showing all the requested dialogs
		if (!dialogManager.isShowingDialog())
		{
		    // We need to delay setting the input mode for a frame to allow the
		    // input manager to call all of our queued touch handlers
		    StartCoroutine(delaySetInputMode(InputMode.Normal));
		}
	}
	
	public void hideAllDialog()
	{
		dialogManager.hideAllDialog();
		// We need to delay setting the input mode for a frame to allow the
		// input manager to call all of our queued touch handlers
		StartCoroutine(delaySetInputMode(InputMode.Normal));
	}
	
	
	private IEnumerator delaySetInputMode(InputMode inputMode)
	{
		// The parameter shadows the field, hence this.inputMode.
		yield return new WaitForFixedUpdate();
		this.inputMode = inputMode;
	}
	
	private void pauseDialog()
	{
		inputMode = InputMode.Pause;
	}

	#region	init func

	private void initMenu()
	{
		// Must be sized before selectMarketingChoicePage, whose updateMCMenuItems writes one flag
		// per choice.
		isDisplayingUsedMCMenu = new bool[mainClass.marketingChoiceCount()];
		
		scrollBarController = scrollBar.AddComponent<ScrollBar>();
		
		selectMarketingChoicePage();
		
		// Started by name because endMenu's StopCoroutine with a string only stops coroutines
		// started by that string.
		StartCoroutine("realtimeUpdateMarketingChoice");
	}
	
	#endregion
	
	#region update func
	private void updateMenu()
	{
		// Each arrow is hidden at its end of the scroll range and shown otherwise.
		if(scrollBarController.isScrolledToMin())
		{
			scrollUpIcon.SetActiveRecursively(false);
		}
		else
		{
			scrollUpIcon.SetActiveRecursively(true);
		}
		
		if(scrollBarController.isScrolledToMax())
		{
			scrollDownIcon.SetActiveRecursively(false);
		}
		else
		{
			scrollDownIcon.SetActiveRecursively(true);
		}
	}
	
	#endregion
	
	
	
	
	
	#region end func
	private void endMenu()
	{
		StopCoroutine("realtimeUpdateMarketingChoice");
	}
	#endregion
	
	
	/// <summary>
	/// A release counts as a press only while the scroll bar's movingDistant is under 0.5 in
	/// magnitude, so letting go of a moving list does not open a dialog.
	/// </summary>
	public static float scrollSpeedTheoshold = 0.5f;
	#region processing input event
	
	// user interaction event handler
	private void selectMenu(MenuType mt)
	{
		// Selecting the type already shown keeps the existing buttons.
		if (mt == menuType)
		{
			return;
		}
		
		
		for (int i=0; i<menuButtons.Count; ++i)
		{
			// The old buttons are destroyed before rebuilding; MarketingTemplate builds none,
			// leaving the list empty.
			Destroy(menuButtons[i]);
		}
		
		menuButtons.Clear();
		
		menuType = mt;
		
		switch (mt)
		{
			case MenuType.MarketingChoice:
				selectMarketingChoicePage();
				break;
			case MenuType.MarketingTemplate:
				break;	
		}
		
	}

	
	private void selectMarketingChoicePage()
	{
		// One transaction is reused. Each setMarketing call with -1 retargets it at the next
		// choice before its prices are read.
		InGameTransaction transaction = new InGameTransaction();
		
		menuType = MenuType.MarketingChoice;
		
		//init scroller
		int numOfTotalItem = mainClass.marketingChoiceCount();
		
		
		// With gui3DScreenHeight at 10, the second argument is 10 − 0.86 − 0.56 = 8.58, and two
		// items fit per page.
		scrollBarController.setup(0.56f, gui3DScreenHeight - 0.86f - 0.56f, scrollBarSensitivity, scrollBarItemCountPerPage, numOfTotalItem, false, false);
		
		for (int i = 0; i < numOfTotalItem; ++i)
		{	
			// The loop index is the choice ID, which keeps menuButtons aligned with the choices.
			int choiceID = i;
			GameObject newItem = (GameObject) GameObject.Instantiate(Resources.Load("prefab/Icon/MarketingChoiceButton"));
			
			scrollBarController.insertItemAt(newItem, i);
			
			menuButtons.Add(newItem);
			
			TextMesh title = newItem.transform.Find("btn/title").GetComponent<TextMesh>();
			title.text = mainClass.getMarketingChoiceName(choiceID);
		
			TextMesh content = newItem.transform.Find("btn/descriptions").GetComponent<TextMesh>(); 
			content.text = TextUtils.WordWrap(mainClass.getMarketingDescription(choiceID), 40);
			
			transaction.setMarketing(-1, choiceID);
						
			TextMesh coinText = newItem.transform.Find("btn/price/coin price").GetComponent<TextMesh>();
			TextMesh popularityGain = newItem.transform.Find("btn/profit/earn price").GetComponent<TextMesh>();
			
			coinText.text = "" + transaction.totalCoinPrice();
			// The gain is floored for display, so 3.7 shows as "3+".
			popularityGain.text = "" + Mathf.Floor(mainClass.getMarketingGainFactor(choiceID)) + "+";
			
			// Only a negative CP price removes the CP label and icon; a price of 0 still shows
			// "0".
			if (transaction.totalCPPrice()<0)
			{
				Destroy(newItem.transform.Find("btn/price/cp price").gameObject);
				Destroy(newItem.transform.Find("btn/price/cp price icon").gameObject);
			}
			else 
			{
				TextMesh cpText = newItem.transform.Find("btn/price/cp price").GetComponent<TextMesh>();
				cpText.text = "" + transaction.totalCPPrice();
			}
			
			MarketingPlanConstant mpc = mainClass.getMPC(i);
			
			// Each related icon switches to its "on" texture only when its coefficient is
			// positive; otherwise it keeps the prefab texture.
			if(mpc.powerCoef > 0)
			{
			newItem.transform.Find("btn/relateIcon/power icon").renderer.material.SetTexture("_MainTex", powerOnTex);
			}
			
			if(mpc.creativityCoef > 0)
			{
			newItem.transform.Find("btn/relateIcon/creativity icon").renderer.material.SetTexture("_MainTex", creativityOnTex);
			}
			
			if(mpc.appearanceCoef > 0)
			{
			newItem.transform.Find("btn/relateIcon/look icon").renderer.material.SetTexture("_MainTex", lookOnTex); 
			}
			
			//Level lock Function below
			
			TextMesh levelLock = newItem.transform.Find("level lock/label").GetComponent<TextMesh>();
			// Every item gets this label; updateMCMenuItemLevelLock destroys the lock object once
			// the choice is unlocked.
			levelLock.text = "Requires Level " + mainClass.getMPC(i).levelRequired;
			
			
			}
		
		// Applies the in-use layout and the lock state right after the buttons are created.
		updateMCMenuItems();
	}
	
	private void updateMCMenuItems()
	{
		for (int i=0; i < menuButtons.Count ; ++i)
		{
			updateMCMenuMode(i);
		}
		
		updateMCMenuItemLevelLock();
	}
	
	/// <summary>
	/// Chooses one of two layouts. With a car assigned, the button shows the countdown and car name
	/// with the highlighted texture and hides price and profit. Without one, it shows the plan's
	/// duration and profit with the plain texture.
	/// </summary>
	private void updateMCMenuMode(int index)
	{
		int choiceID = index;
		GameObject menuButton = menuButtons[index];
		
		TextMesh time = menuButton.transform.Find("btn/time").GetComponent<TextMesh>();
		TextMesh carName = menuButton.transform.Find("btn/car name").GetComponent<TextMesh>();
	
		Renderer colorRenderer = menuButton.transform.Find("btn").renderer;
		
		GameObject price = menuButton.transform.Find("btn/price").gameObject;
		GameObject profit = menuButton.transform.Find("btn/profit").gameObject;
		
		GameObject icons = menuButton.transform.Find("btn/relateIcon").gameObject;
		
		// Price and icons are always hidden here. Only updateMCMenuItemLevelLock shows them again,
		// for unlocked choices that are not in use, so callers that use only this method get them
		// back on the next one-second tick.
		price.SetActiveRecursively(false);
		icons.SetActiveRecursively(false);
		
		int carIndex = mainClass.getMarketingChoiceCarIndex(choiceID);
		
		
		if (carIndex != -1)
		{
			isDisplayingUsedMCMenu[index] = true;
			updateMCMenuItemTime(index);
						
			carName.text = mainClass.getCarNameAt(mainClass.getMarketingChoiceCarIndex(choiceID));
			colorRenderer.material.SetTexture("_MainTex", menuBtnOnTex);
			
			price.SetActiveRecursively(false);
			profit.SetActiveRecursively(false);
		}
		else 
		{
			isDisplayingUsedMCMenu[index] = false;
			
			MarketingPlanConstant mpc = mainClass.getMPC(index);
			
			time.text = string.Empty;
			// Zero parts are left out; for example, 1 hr, 0 min and 30 sec gives "1 hr 30 sec",
			// and all zeros give an empty label.
			if (mpc.hour > 0)
			{
				time.text += mpc.hour + " hr ";
			}
			if (mpc.min > 0)
			{
				time.text += mpc.min + " min ";
			}
			if (mpc.sec > 0)
			{
				time.text += mpc.sec + " sec";
			}
			
			carName.text = "";
			
			profit.SetActiveRecursively(true);
			colorRenderer.material.SetTexture("_MainTex", menuBtnTex);
			
		}
	}
	
	private void updateMCMenuItemTime(int index)
	{
		int choiceID = index;
		
		int carIndex= mainClass.getMarketingChoiceCarIndex(choiceID);
		
		
		// While a car is assigned, only the countdown label is rewritten, showing the span's
		// Hours, Minutes and Seconds components.
		if (carIndex != -1)
		{	
			GameObject menuButton = menuButtons[index];
			
			
			TextMesh time = menuButton.transform.Find("btn/time").GetComponent<TextMesh>();
			 
			
			TimeSpan duration = mainClass.getMarketingChoiceTimeLeft(choiceID);
			
				time.text = string.Format("Time Remaining: {0:00}:{1:00}:{2:00}", duration.Hours, duration.Minutes, duration.Seconds);
			

		}
		else if (isDisplayingUsedMCMenu[index]==true)
		{
			// The button still shows the in-use layout but the choice no longer has a car, so it
			// switches back to the buy layout on this tick.
			updateMCMenuMode(index);
		}
	}
	
	private void updateMCMenuItemLevelLock()
	{
		int playerLevel = mainClass.getPlayerLevel();
		if(playerLevel != displayingLevel)
		{
			displayingLevel = playerLevel;
		}
		// Assumes menuButtons holds one button per choice, as selectMarketingChoicePage builds
		// them.
		for (int i=0; i<mainClass.marketingChoiceCount(); ++i)
		{	
			GameObject menuButton = menuButtons[i];
			
			GameObject price = menuButton.transform.Find("btn/price").gameObject;
			GameObject icons = menuButton.transform.Find("btn/relateIcon").gameObject;
			
			// Locked choices keep price and icons hidden and keep their lock label. Unlocked
			// choices show price and icons only when not in use and lose the lock object
			// permanently.
			if (mainClass.isMarketingPlanLevelUnlocked(i))
			{
				price.SetActiveRecursively(!isDisplayingUsedMCMenu[i]);
				icons.SetActiveRecursively(!isDisplayingUsedMCMenu[i]);
				Transform levelLock = menuButton.transform.Find("level lock");
				// The lock is destroyed on the first tick after unlocking, so later ticks find
				// nothing.
				if (levelLock != null)
				{
					Destroy(levelLock.gameObject);
				}
			}
		}
	}

	#endregion
	
	private void updateMenuDisplay()
	{
		for (int i=0; i<mainClass.marketingChoiceCount(); ++i)
		{	
			updateMCMenuItemTime(i);
		}
		
		updateMCMenuItemLevelLock();
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so these refreshes stop while Time.timeScale is 0.
	/// </summary>
	private IEnumerator realtimeUpdateMarketingChoice()
	{
		while (true)
		{
			if(isShowing )
				updateMenuDisplay();
			
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	#region user event
	public void menuGUI3DButtonPressEnd(GameObject sender)
	{
		// The quit button either loads Garage or, when hosted, only informs the host.
		if (sender==quitButton)
		{
			if(controllerDelegate == null)
			{
				loadScene("Garage");
			}
			else
			{
				controllerDelegate.SendMessage("marketingViewControllerDidQuit", this);
			}
			return;
		}

		// We have to refer back to the parent to get the GameObject reference for the whole
		// GUI Button since the button itself is a child
		GameObject guiButton = sender.transform.parent.gameObject;
		
		// Buttons outside the list, such as purchase dialog buttons, give -1 and are ignored
		// below.
		int index = menuButtons.IndexOf(guiButton);
		
		switch (menuType)
		{
			case MenuType.MarketingChoice:
				// if using touch tracker update, this is updated on the fly, we need to check
				// the movingDistant before displaying the purchase dialog
				if (Mathf.Abs(scrollBarController.movingDistant) < scrollSpeedTheoshold)
				{
				    if (index >= 0)
					{
						marketingChoiceType = index;
						int carIndex = mainClass.getMarketingChoiceCarIndex(marketingChoiceType);
						
						
						// A choice that can be assigned to the current slot opens the buy dialog.
						// Otherwise, a locked choice does nothing, an in-use choice opens the
						// cancel/speed-up dialog with its speed-up CP price, and any other choice
						// shows the too-many-plans message.
						if (!mainClass.canAssignMarketingChoiceToCar(mainClass.currentSlot, marketingChoiceType))
						{	
							if (!mainClass.isMarketingPlanLevelUnlocked(marketingChoiceType))
							{
								// Do nothing
							}
							else if (carIndex != -1)
							{
								tm_speedUpMarketingCoinNeeded.text = ""+mainClass.getMarketingSpeedUpCPPrice(marketingChoiceType);
								showDialog(cancelDialog);
								IsInCancelInstantAttempt =true;
							}
							else 
							{
								pvc.messageDialogTitle.text = "Cannot process";
								pvc.messageDialogLabel.text = "Too many marketing plans\nare assigned to this car";
								pvc.showDialog(pvc.messageDialog);
							}
						}
					    else
					    {
							pvc.transaction.setMarketing(mainClass.currentSlot, marketingChoiceType);
							pvc.showDialog(pvc.buyDialog);
					    }
					}
				}
				
				break;
				
			case MenuType.MarketingTemplate:
				break;
		}
	}
	
	private void dialogGUI3DButtonPressEnd(GameObject button)
	{
		// Releases in Dialog mode are handled only while the cancel dialog is active.
		if(cancelDialog.active)
		{
			if (button.gameObject == cancelCanelButton)
			{
				IsInCancelInstantAttempt = false;
			    hideDialog();
			}
			else if(button.gameObject == cancelConfirmButton)
			{
				cancelMarketing();
				hideDialog();
			}
			else if(button.gameObject == speedUpMarketingButton)
			{
				// The speed-up is priced in pvc's transaction and its buy dialog opens before the
				// local dialog closes. IsInCancelInstantAttempt stays set until the purchase
				// succeeds.
				pvc.transaction.setMarketingSpeedUp(marketingChoiceType);
				pvc.showDialog(pvc.buyDialog);
				
				hideDialog();
			}
		}
	}
	#endregion
	
	#region
	private void cancelMarketing()
	{
		// The plan is cancelled first so that the refresh right after it sees no car and shows the
		// buy layout.
		mainClass.cancelMarketing(marketingChoiceType);
		updateMCMenuMode(marketingChoiceType);
		IsInCancelInstantAttempt = false;
	}
	#endregion
	
	#region purchase dialog delegate
	
	private void initPurchaseDialog()
	{
		pvc = PurchaseViewController.sharedInstance;
		// The delegate is set before init is called on the shared purchase controller.
		pvc.controllerDelegate = this;
		pvc.init();
	}
	
	private void purchaseDialogGUI3DButtonPressEnd(GameObject button)
	{
		// Receives every Normal-mode release, including releases on list buttons.
		pvc.dialogGUI3DButtonPressEnd(button);
	}
	
	public void purchaseDialogDidHideAllDialog()
	{
	}
	
	private void purchaseDialogDidTransactionUpdate()
	{
	}
	
	
	private void purchaseDialogDidPurchaseSuccess()
	{
		// A bought plan switches its button to the in-use layout at once.
		if(pvc.transaction.purchaseType == PurchaseType.Marketing)
		{

			Debug.Log("Marketing Bought");
			
			updateMCMenuMode(marketingChoiceType);
		}
		else if(pvc.transaction.purchaseType == PurchaseType.MarketingSpeedUp)
		{
			Debug.Log("Instant Complete Marketing");
			// The stored time for the choice becomes the current time. This branch does not
			// refresh the button; the one-second coroutine updates it on its next tick.
			mainClass.setMarketingChoiceTimeLeft(marketingChoiceType, System.DateTime.Now);
			
			IsInCancelInstantAttempt = false;
		}
		
	}
	#endregion
}
