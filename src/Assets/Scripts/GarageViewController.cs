/*
 * Runs the garage scene: a row of car slots that the camera scrolls through with swipes, buttons
 * that open the factory, marketing, racing, free drive, commercial tour or back screens for the
 * selected slot, and small dialogs for deleting a car or naming a newly saved one. The inputMode
 * field routes every touch and 3D button release to the carousel, the open dialog or the marketing
 * view. A static tutorial state, kept across scene loads, decides whether a mask points the player
 * at Create, Marketing or Lap Mode, and it moves forward as those buttons are used. Leaving the
 * scene goes through loadLevel, which stores the selected slot and unhooks the button and status
 * listeners.
 */
using UnityEngine;
using System.Collections;

public class GarageViewController : UIViewController {
	/// <summary>
	/// Static so the tutorial step survives scene loads. LoadAndShowMarketing resets it to None,
	/// and initTutorials reads it on Start.
	/// </summary>
	public static TutorialMaskState CurrentTutorialMaskState = TutorialMaskState.None;
	private static MainClass mainClass;
	/// <summary>
	/// Set before the garage scene loads so that Start opens the marketing view once; Start then
	/// clears it.
	/// </summary>
	public static bool ShowMarketingOnce = false;
	public static bool IsShowingMarketing;
	
	private enum InputMode {
		Normal,
		Dialog,
		Marketing,
	}
	
	// object
	public CreatePlayerBuilding cpb;
	public GameObject cam;
	public GameObject scroll;
	private Vector3 touchMove = Vector3.zero;
	public GameObject emptycar;
	public string factoryPath = "CreateCar";
	public string freeModePath = "FreeModeSelection";
	public string backPath = "TitleScreen";
	public GameObject btn_create;
	public GameObject btn_marketing;
	public GameObject btn_lap;
	public GameObject btn_GC;
	public GameObject btn_options;
	public GameObject deleteCarDialog;
	public GameObject deleteCarConfirmButton;
	public GameObject deleteCarCancelButton;
	public GameObject buyCPButton;
	public GameObject enterNameDialog;
	public GameObject enterNameBtn;
	public GameObject enterNameConfirmButton;
	public GameObject enterNameCancelButton;
	public GameObject warningDialog;
	public GameObject warningConfirmButton;
	public TextMesh enterNameLabel;
	public TextMesh toCreateCar;
	public GameObject lockMarketing;
	public GameObject lockDelete;
	public GameObject lockRacing;
	public GameObject lockFreeDrive;
	private string _username;
	private int owncoins = 0;
	private int owncarPoint = 0;
	/// <summary>
	/// Total slot count. It sets the length of currentCars and is the wrap-around bound for slot
	/// indices.
	/// </summary>
	private int numOfCar = MainClass.slotCountMax();
	/// <summary>
	/// World distance between neighbouring cars, which is also one camera step per accepted swipe.
	/// </summary>
	private float cardistance = 4.0f;
	
	private bool _isInTutorialMaskMode = false;
	private bool _showTutorialFinishRatingBox = false;
	
	private InputMode inputMode = InputMode.Normal;
	
	public int currentSelectedCar;
	private int userOwnCar = 0;
	
	public static GameObject[] currentCars;
	
	/// <summary>
	/// Net swipe count: it goes up by one per rightward swipe and down by one per leftward swipe.
	/// Unlike currentSelectedCar it never wraps, so the cars placed around it keep following the
	/// camera as it travels.
	/// </summary>
	private int watchPage=0;
	/// <summary>
	/// Slot that was selected when the scene started; createSavedCar lays out the cars relative to
	/// it.
	/// </summary>
	private int camStart=0;
	private GameObject[] emptyslot;
	private int owncarslot=0;
	public TextMesh unlockByLevel;
	
	
	// var
	private float XPosMax;
	private float XPosMin;
	private bool checkscroll= false;
	private float _manualRotateSpeed=0f;
	private float touchPosDelta;
	/// <summary>
	/// True while a finger is dragging the camera. Update stops easing toward _targetCamPosition
	/// during the drag so the two movements do not fight.
	/// </summary>
	private bool _isCamMoving = false;
	
	public static CarObject currentCar;
	
	private float previousTouchPosX = 0f;
	private int currentPage = 0;
	private float scrollBarMax = 0f;
	private float scrollBarMin = 0f;
	
	/// <summary>
	/// Position that the Update lerp eases the camera toward; each accepted swipe shifts its x by
	/// one cardistance.
	/// </summary>
	private Vector3 _targetCamPosition;
	private bool isScrollCar = false;
	
	public MarketingViewController marketingVC;
	
	// new tutorial    ///////////
	
	public static TutorialMask CurrentTutorialMask = null;
	
	public static void LoadAndShowMarketing () {
		// Reloads the garage with marketing requested, unless the garage is already the loaded
		// scene and marketing is already showing.
		if (Application.loadedLevelName != "Garage" || (Application.loadedLevelName == "Garage" && !IsShowingMarketing)) {
			ShowMarketingOnce = true;
			CurrentTutorialMaskState = TutorialMaskState.None;
			LoadScene.LoadLevel ("Garage");
		}
	}
	
    void Awake () {
        StoreKitController.canMakePayments();
    }
    
	void Start () {
		mainClass = MainClass.sharedInstance;
		
		// The tutorial state is settled before anything else is built, because the options and
		// Game Center buttons further down are hidden while mask mode is on.
		initTutorials ();
		registerListeners ();
		
		AudioController.PlayMusic (1);
		
		GUI3DButton.buttonDelegate = this;
		// These handlers are removed again in loadLevel before a scene change.
		UIButton.UIButtonJustDown += new UIButton.UIButtonEventHandler(UIButtonIsDown);
		UIButton.UIButtonJustUp += new UIButton.UIButtonEventHandler(UIButtonIsUp);
		owncarslot = mainClass.currentSaveData.ownCarSlot;
		currentSelectedCar = mainClass.currentSlot;
		camStart = currentSelectedCar;
		ownslot(currentSelectedCar);
		_targetCamPosition = cam.transform.localPosition;
		
		// The array is created before createSavedCar fills and places it. editOrCreate runs first
		// for page 0 and then for the real selection, so the labels end up matching the selected
		// slot.
		currentCars = new GameObject[numOfCar];
		editOrCreate(currentPage);
		createSavedCar ();
		editOrCreate(currentSelectedCar);
		_movecar ();
		CreatePlayerBuilding.sharedInstance.createBuilding (mainClass.getCurrentBuildingIndex ());
		mainClass.updateProfileBar ();
		mainClass.showProfileBar ();
		mainClass.showCarNameBar ();
		
		// Marketing is opened only after the carousel is built, because goToMarketing checks the
		// selected slot's template.
		if (ShowMarketingOnce) {
			goToMarketing ();
			ShowMarketingOnce = false;
		}
		
		btn_options.SetActiveRecursively (!_isInTutorialMaskMode);
		btn_GC.SetActiveRecursively (!_isInTutorialMaskMode && Application.platform != RuntimePlatform.Android);
		
        showTutorials ();
        
        checkCarNameSaved ();
	    
	    AdController.showAD ();
	    
	    FlurryController.LogEvent("Scene Visit", "Scene", Application.loadedLevelName);
	}
	
	private void initTutorials () {
		bool showTutorials = determineInitialTutorialState ();
		
		// Mask mode is on only for the three pointing steps; None, InMarketing and Finish leave it
		// off.
		_isInTutorialMaskMode = CurrentTutorialMaskState == TutorialMaskState.ToFactory ||
								CurrentTutorialMaskState == TutorialMaskState.ToMarketing ||
								CurrentTutorialMaskState == TutorialMaskState.ToLapMode;
		
		if (_isInTutorialMaskMode) {
			// ignorePopup is true here so the mask can appear on Start even while a popup is open.
			startTutorialMaskMode (true);
		}
	}
	
	private bool determineInitialTutorialState () {
		// The Factory step can start only once. The "entered" flag is written at that moment, so
		// later visits skip the step even if it was never finished. Otherwise the static state
		// left by the previous scene is kept.
		if (!TutorialMask.IsTutorialMaskModeEnabled) {
			CurrentTutorialMaskState = TutorialMaskState.None;
		} else if (PlayerPrefs.GetInt ("isGarageViewToFactoryTutorialEnteredOnce", 0) == 0 &&
			PlayerPrefs.GetInt ("isGarageViewToFactoryTutorialDoneOnce", 0) == 0) {
			CurrentTutorialMaskState = TutorialMaskState.ToFactory;
			PlayerPrefs.SetInt ("isGarageViewToFactoryTutorialEnteredOnce", 1);
			return true;
		}
		return false;
	 }
	
	private void startTutorialMaskMode (bool ignorePopup) {
		// The ToMarketing, ToLapMode and Finish steps wait while any Popup3D is open, unless
		// ignorePopup is set. OnPopup3DDestroy calls back with false, so a waiting step resumes
		// when a content popup closes. Once a mask is shown, the popup listener is removed so the
		// mask is not created again.
		if (CurrentTutorialMaskState == TutorialMaskState.ToFactory) {
			CurrentTutorialMask = TutorialMask.GetInstance(btn_create.transform.position, btn_create.collider.bounds.size,
				"Welcome to Car Creator!\n Click CREATE to start building your first car!");
			
			removePopup3DListeners ();
		} else if (CurrentTutorialMaskState == TutorialMaskState.ToMarketing && (Popup3DManager.GetNumInstance () == 0 || ignorePopup)) {
			CurrentTutorialMask = TutorialMask.GetInstance(btn_marketing.transform.position + new Vector3(0f, 0f, -2f), btn_marketing.collider.bounds.size,
				"Let's go to Marketing");
			
			removePopup3DListeners ();
		} else if (CurrentTutorialMaskState == TutorialMaskState.ToLapMode && (Popup3DManager.GetNumInstance () == 0 || ignorePopup)) {
			CurrentTutorialMask = TutorialMask.GetInstance(btn_lap.transform.position + new Vector3(0f, 0f, -2f), btn_lap.collider.bounds.size,
				"Let's go to Lap Mode");
			
			removePopup3DListeners ();
		} else if (CurrentTutorialMaskState == TutorialMaskState.Finish && (Popup3DManager.GetNumInstance () == 0 || ignorePopup)) {
			// Finishing the tutorial raises the player to at least level 2; a higher level is left
			// as it is.
			if (mainClass.currentSaveData.playerLevel < 2) {
				mainClass.setPlayerLevel (2);
			}
			
			// disable the tutorial
			_isInTutorialMaskMode = false;
			TutorialMask.EnableTutorialMaskMode (false);
		}
	}
	
	private void registerListeners () {
		ComponentController.StatusFetched += OnComponentStatusFetched;
	}
	
	private void registerPopup3DListener () {
		if (_isInTutorialMaskMode) {
			Popup3D.OnDestroy += OnPopup3DDestroy;
		}
	}
	
	private void removeListeners () {
		removePopup3DListeners ();
		ComponentController.StatusFetched -= OnComponentStatusFetched;
	}
	
	private void removePopup3DListeners () {
		Popup3D.OnDestroy -= OnPopup3DDestroy;
	}
	
	// Implement ComponentController.StatusEvent
	private void OnComponentStatusFetched (bool s) {
		if (s) {
			if (ComponentController.IsOn_iAd || ComponentController.IsOn_AdMob || ComponentController.IsOn_BannerAd) {
				AdController.showAD ();
				Debug.Log("Garage: showAd");
			}
		}
	}
	
	private void OnPopup3DDestroy (Popup3D p3d) {
		// Popup3D.OnDestroy is static, so it can fire after this Unity object has been destroyed.
		// Unity's null check catches that case, and the handler unhooks itself.
		if (this == null) {
			removePopup3DListeners ();
			return;
		}
		
		if (p3d.template.type == Popup3DTemplateType.SingleContentBox) {
			startTutorialMaskMode (false);
		} else if (p3d.template.type == Popup3DTemplateType.SZRatingBox && _showTutorialFinishRatingBox && mainClass.currentSaveData.playerLevel == 2) {
			_showTutorialFinishRatingBox = false;
		}
	}
	
	// ------------------------------------
	
	private void showTutorials () {
		if (CreateCarViewController.isSaved) {
        }
        
        if (mainClass.currentSaveData.totalPlayRace > 0) {
        }
	}
	
	///////////////////factory/////////////
    public void createSavedCar () {
        // A slot with a saved car reuses that car's GameObject; an empty slot gets a placeholder.
        // Every car is turned to 315 degrees about y.
        for (int i = 0; i < numOfCar; i++) {
            CarObject c = mainClass.getCarAt (i);
                        
            if (c != null) {
	            currentCars [i] = c.gameObject;
            } else {
	            currentCars [i] = (GameObject) Instantiate (emptycar);
            }
            currentCars [i].transform.eulerAngles = new Vector3 (0, 315, 0);
            // The slot before the selection (slot 0 wraps to numOfCar-1) is placed at x =
            // cardistance. The other cars are laid out leftward from camStart. For example, with
            // cardistance 4, camStart 2 and watchPage 0, slot 3 lands at x = 8 + 0 - 12 = -4.
            int prevcar = currentSelectedCar - 1;
            if (prevcar < 0) {
                prevcar = numOfCar - 1;
            }
            if (prevcar > numOfCar - 1) {
                prevcar = 0;
            }
            if (i == prevcar) {
                currentCars [i].transform.position = new Vector3 (cardistance, 0f, 0f);
            } else {
                currentCars [i].transform.position = new Vector3 (camStart * cardistance+ watchPage * cardistance - cardistance * (i), 0f, 0f);
            }
        }
    }
    //--------------------
    
    public override void Update () {
		base.Update ();
		
		// Eases the camera toward its target at a rate of 5 per second of frame time, which closes
		// about 1/12 of the remaining gap per frame at 60 fps.
		if (!_isCamMoving)
			cam.transform.localPosition = Vector3.Lerp (cam.transform.localPosition, _targetCamPosition, Time.deltaTime * 5);
    }
	
	//gui3dButton Function
	public void gui3DButtonPressBegin(GameObject sender) {
	}
	
	public void gui3DButtonPressEnd(GameObject sender) {
		// Releases are routed by inputMode. In Normal mode they go to the shared
		// PurchaseViewController.
		switch (inputMode) {
		case InputMode.Normal:
			purchaseViewGui3DButtonPressEnd (sender);
			break;
		case InputMode.Dialog:
			dialogGui3DButtonPressEnd (sender);
			break;
		case InputMode.Marketing:
			marketingVC.gui3DButtonPressEnd (sender);
			break;
		}
	}
	
	public void gui3DButtonPressCancel(GameObject sender) {
	}
	//--------------------
	
	//UITouch responder function
	public override void OnTouchBegan(UITouch touch) {
		// Each new touch resets the accumulated swipe distance that OnTouchMoved builds up and
		// that carBaseOnTouchEnded and UIButtonIsUp read.
		touchMove.x = 0;
		switch (inputMode) {
		case InputMode.Normal:
			carBaseOnTouchStarted (touch);
			break;
		case InputMode.Marketing:
			marketingVC.OnTouchBegan (touch);
			break;
		}
	}
	
	public override void OnTouchMoved(UITouch touch) {
		// Horizontal drag is summed as a fraction of screen width, so the swipe thresholds hold at
		// any resolution.
		touchMove.x += touch.deltaPosition.x / Screen.width;
		switch (inputMode) {
		case InputMode.Normal:
			carBaseOnTouchMove (touch);
			break;
		case InputMode.Marketing:
			marketingVC.OnTouchMoved (touch);
			break;
		}
	}
	
	public override void OnTouchEnded(UITouch touch) {
		switch (inputMode) {
		case InputMode.Normal:
			carBaseOnTouchEnded (touch);
			break;
		case InputMode.Marketing:
			marketingVC.OnTouchEnded (touch);
			break;
		case InputMode.Dialog:
			dialogOnTouchEnded (touch);
			break;
		}
	}
	//--------------------
	
    private void loadLevel(string level) {
		// The selected slot is stored before leaving, so the next scene and a later garage visit
		// use it.
		mainClass.currentSlot = currentSelectedCar;
		UIButton.UIButtonJustDown -= new UIButton.UIButtonEventHandler (UIButtonIsDown);
		UIButton.UIButtonJustUp -= new UIButton.UIButtonEventHandler (UIButtonIsUp);
		ComponentController.StatusFetched -= OnComponentStatusFetched;
		mainClass.hideProfileBar();
		
		// "Tour" is not loaded as a scene: it starts Tour.LoadTourScene in commercial mode. Any
		// other name is loaded as a scene.
		if (level == "Tour") {
			Debug.Log ("Go to commercial mode");
			Tour.LoadTourScene("0", "c_0", TourMode.Commercial);
			FlurryController.LogEvent("Scene Visit", "Scene", "Commercial Mode");
            Debug.Log ("Action Complete: Go to commercial mode");
			PlayerPrefs.SetInt ("completeAction_CommercialMode", 1);
		} else {
			LoadScene.LoadLevel (level);
		}
    }
    
	public void carBaseOnTouchStarted (UITouch touch) {
		if (UIKit.CheckPointInsideButton (touch.position, scroll)) {
			isScrollCar = true;
		}
	}
	
	public void carBaseOnTouchMove (UITouch touch) {
		if (isScrollCar && UIKit.CheckPointInsideButton (touch.position, scroll)) {
			// Each move adds the whole distance accumulated since the touch began, divided by
			// cardistance, and only while the finger stays inside the scroll area.
			cam.transform.localPosition = new Vector3(cam.transform.localPosition.x+(touchMove.x)/cardistance, cam.transform.localPosition.y, cam.transform.localPosition.z);
        	_isCamMoving = true;
		}
	}
	
	public void carBaseOnTouchEnded (UITouch touch) {
		if (isScrollCar) {
			if (UIKit.CheckPointInsideButton (touch.position, scroll)) {
				_isCamMoving = false;
				// A swipe must total more than 24 pixels, for example 0.025 of the width on a
				// 960-pixel screen. A leftward (negative) swipe selects the next slot, a rightward
				// one the previous slot.
				float MOVE_THRESHOLD = 24.0f / Screen.width;
				
				if (touchMove.x < -MOVE_THRESHOLD) {
					updateCamTargetPosition (2);
					moveCarDirection (2);
				} else if (touchMove.x > MOVE_THRESHOLD) {
					updateCamTargetPosition (1);
					moveCarDirection (1);
				}
			} else {
				// Lifting the finger outside the scroll area cancels the swipe; the lerp then
				// returns the camera to its unchanged target.
				_isCamMoving = false;
			}
			isScrollCar = false;
		}
	}
	
	public void updateCamTargetPosition (int direction) {
		// Direction 1 moves the target one spacing toward +x and direction 2 one spacing toward
		// -x; any other value leaves it unchanged.
		if (direction == 1) {
			_targetCamPosition = new Vector3(_targetCamPosition.x+cardistance,cam.transform.localPosition.y,cam.transform.localPosition.z);
		} if (direction == 2) {
			_targetCamPosition = new Vector3(_targetCamPosition.x-cardistance, cam.transform.localPosition.y, cam.transform.localPosition.z);
		}
	}
	
	public void moveCarDirection (int direction) {
		// Direction 1 selects the previous slot (0 wraps to numOfCar-1), and direction 2 selects
		// the next slot (numOfCar wraps to 0). watchPage moves the opposite way to the slot index
		// and never wraps.
		if (direction == 1) {
			currentSelectedCar -= 1;
			watchPage += 1;
			if (currentSelectedCar < 0) {
				currentSelectedCar = numOfCar - 1;
			}
			ownslot(currentSelectedCar);
			editOrCreate(currentSelectedCar);
			_movecar ();
		}
		if (direction == 2) {
			currentSelectedCar += 1;
			watchPage -= 1;
			if (Mathf.Abs (currentSelectedCar) >= numOfCar) {
				currentSelectedCar = 0;
			}
			ownslot(currentSelectedCar);
			editOrCreate(currentSelectedCar);
			_movecar ();
		}
		mainClass.currentSlot = currentSelectedCar;
		mainClass.updateProfileBar ();
	}
	
	private void _movecar () {
		for (int i = 0; i < numOfCar; i++) {
			// Only the selected car and its two neighbours are moved around watchPage; all other
			// cars stay where they are. With 4 slots, slot 3 selected, watchPage 2 and cardistance
			// 4, next slot 0 goes to x = 4, previous slot 2 to x = 12, and slot 3 to x = 8.
			int nextcar = currentSelectedCar+1;
			if (nextcar > numOfCar - 1) {
				nextcar = 0;
			}
			if (i == nextcar) {
				currentCars [i].transform.localPosition = new Vector3(cardistance * (watchPage - 1), 0 , 0);
			}
			int prevcar = currentSelectedCar-1;
            if (prevcar < 0) {
                prevcar = numOfCar - 1;
            }
            if (i == prevcar) {
				currentCars [i].transform.localPosition = new Vector3(cardistance * (watchPage + 1), 0 , 0);
			}
			if (i == currentSelectedCar){
				currentCars[i].transform.localPosition = new Vector3(cardistance * (watchPage), 0 , 0);
			}
		}
	}
	
	private void ownslot(int currentpage) {
		// Slots at or beyond owncarslot are locked and show the unlocking level from
		// MainClass.slotUnlock, indexed by slot.
		if (currentpage >= owncarslot) {
			unlockByLevel.gameObject.active = true;
			unlockByLevel.text = "Unlock By \n Level " + MainClass.slotUnlock[currentpage];
		}
		else {
			unlockByLevel.gameObject.active = false;
		}
	}
	
	private void editOrCreate(int page){
		int templateIndex = mainClass.getTemplateIndexAt (page);
		
		// A negative template index marks an empty slot. The main button then reads Create, and
		// the car-only actions show their lock overlays.
		if (templateIndex < 0) {
			toCreateCar.text = "Create";
			lockDelete.active = true;
			lockRacing.active = true;
			lockMarketing.active = true;
			lockFreeDrive.active = true;
		} else {
			toCreateCar.text = "Factory";
			lockDelete.active = false;
			lockRacing.active = false;
			lockMarketing.active = false;
			lockFreeDrive.active = false;
		}
	}
	
	private void UIButtonIsDown(GUITexture gt) {
	}
	
	private void UIButtonIsUp(GUITexture gt) {
		// A release after a drag of more than 10% of the screen width counts as a swipe and is
		// ignored.
		if (touchMove.x > 0.1f || touchMove.x < -0.1f) {
			return;
		}
		
		switch (inputMode) {
		case InputMode.Dialog:
			dialogUIButtonIsUp (gt);
			break;
		}
	}
	
	/////////////// purchaseviewcontroller ///////////
	public void goToBuyCP()
	{
			PurchaseViewController purchaseVC = PurchaseViewController.sharedInstance;
			// With the offer wall on, the buy-warning dialog is shown with an emptied title
			// instead of the CP panel.
			if (ComponentController.IsOn_OfferWall) {
				purchaseVC.showDialog (purchaseVC.buyWarningDialog);
				purchaseVC.buyWarningTitle.GetComponent <TextMesh> ().text = string.Empty;
			} else
				purchaseVC.showBuyCPPanel ();
	}
	
	private void purchaseViewGui3DButtonPressEnd(GameObject button) {
		PurchaseViewController.sharedInstance.dialogGUI3DButtonPressEnd (button);
	}
	
	
	// main buttons, required -------------------
	public void goToTutor() {
    	if (inputMode != InputMode.Normal) return;
	}
	
	public void goToDel() {
		if (inputMode != InputMode.Normal) return;
		if (mainClass.getTemplateIndexAt (currentSelectedCar) >= 0) {
			showDialog (deleteCarDialog);
		}
	}
	
	public void goToFactory() {
		if (inputMode != InputMode.Normal) return;
		// To the car setting page
		if (mainClass.getTemplateIndexAt (currentSelectedCar) >= 0) {
			loadLevel (factoryPath);
		} else if (currentSelectedCar < owncarslot) {
			createNewCar();
		}
	}
	
	public void goToMarketing () {
		if (inputMode != InputMode.Normal) return;
		
		if (mainClass.getTemplateIndexAt (currentSelectedCar) >= 0) {
			// Using Marketing during the ToMarketing step removes the mask and moves to
			// InMarketing, which marketingViewControllerDidQuit later completes.
			if (_isInTutorialMaskMode && CurrentTutorialMaskState == TutorialMaskState.ToMarketing) {
				if (CurrentTutorialMask) {
					TutorialMask.Destroy (CurrentTutorialMask);
				}
				CurrentTutorialMaskState = TutorialMaskState.InMarketing;
			}
			
			showMarketing ();
		}
	}
	
	public void goToRacing() {
		if (inputMode != InputMode.Normal) return;
		
		if (mainClass.getTemplateIndexAt (currentSelectedCar) >= 0) {
			// Using Racing during the ToLapMode step removes the mask and resets the tutorial
			// state to None.
			if (_isInTutorialMaskMode && CurrentTutorialMaskState == TutorialMaskState.ToLapMode) {
				if (CurrentTutorialMask) {
					TutorialMask.Destroy (CurrentTutorialMask);
				}
				CurrentTutorialMaskState = TutorialMaskState.None;
			}
			
			loadLevel(freeModePath);
		}
	}
	
	public void goToFreeMode () {
		if (inputMode != InputMode.Normal) return;
		
		if (mainClass.getTemplateIndexAt (currentSelectedCar) >= 0) {
			// These static race settings are configured here, before loadLevel starts the scene
			// change.
			Racing_GameScene.EnableCarStatPanel (false);
			Racing_GameScene.EnableSpeedMeterSecPos (true);
			Racing_GameScene.EnableFreeMode (true);
			Racing_GameScene.setRacingTrack (Racing_GameScene.RacingTrackType.createACar3D_RacingTrackType_4);
			FlurryController.LogEvent ("Play Free Drive Tracks", "Track Index", Racing_GameScene.racingTrackType.ToString());
			LoadScene.FadeInTransition ();
			loadLevel ("MG_3");
		}
	}
	
	public void goToBack() {
		if (inputMode != InputMode.Normal) return;
		
		loadLevel(backPath);
	}
	//--------------------------------------------
	
	
	/////////////// track temple ///////////
	private void createNewCar () {
		// Starting a new car moves the tutorial to Finish and turns mask mode off before leaving
		// for CreateCar.
		CurrentTutorialMaskState = TutorialMaskState.Finish;
		TutorialMask.EnableTutorialMaskMode (false);
		loadLevel("CreateCar");
	}
	
	private void checkCarNameSaved () {
		if (CreateCarViewController.isSaved) {
			// When a car has just been saved from the factory without a name, the naming dialog
			// opens. 3D popups are paused until the dialog closes, and the keyboard appears after
			// a delay.
			if (mainClass.getCarNameAt (mainClass.currentSlot) == string.Empty) {
				Popup3DManager.Enable (false);
				showDialog (enterNameDialog);
				enterNameLabel.text = string.Empty;
				StartCoroutine ("delayShowKeyboard");
				
			}
			
			// update max number of car name slots used
			if (mainClass.getNumSlotsUsed () > GameInitialization.MaxNumUsedCarSlots) {
	    		GameInitialization.MaxNumUsedCarSlots = mainClass.getNumSlotsUsed ();
	    		PlayerPrefs.SetInt ("MaxNumUsedCarSlots", GameInitialization.MaxNumUsedCarSlots);
	    		FlurryController.LogEvent ("Max Num. Car Slots Used", "Slots Used", GameInitialization.MaxNumUsedCarSlots.ToString ());
	    		if (GameInitialization.MaxNumUsedCarSlots >= 3) {
					TapjoyController.actionComplete (CurrentPlatformSetting.tapjoyPlayPerActionIDs [0]);
			        Debug.Log ("Action Complete: Created 3 different car");
	    		}
			}
		}
	}
	
	public void goToDelCarConfirm () {
		deleteCurrentCar ();
		hideDialog (deleteCarDialog);
	}
	
	public void goToDelCarCancel () {
		hideDialog (deleteCarDialog);
	}

	public void goToCommerical () {
		if (inputMode != InputMode.Normal) return;
		if (mainClass.getTemplateIndexAt (currentSelectedCar) >= 0) {
			loadLevel("Tour");
		}
	}
	
	/***********************************
			KeyboardController
	************************************/
	
	private IEnumerator delayShowKeyboard () {
		StopCoroutine ("delayShowKeyboard");
		yield return new WaitForSeconds (0.8f);
		Debug.Log ("delayShowKeyboard");
		// Names are limited to 8 characters. One second later the dialog is raised by 0.85, and
		// onKeyboardDidStop lowers it by the same amount, so the two offsets must stay matched.
		KeyboardController.sharedInstance.lengthMax = 8;
		KeyboardController.sharedInstance.startGettingInput (this, enterNameLabel.text);
		yield return new WaitForSeconds (1.0f);
		enterNameDialog.transform.position += new Vector3 (0f, 0.85f, 0f);
	}
	
	private void onKeyboardValueDidChange (KeyboardController sender) {
		// Copies each keystroke into the label that the confirm button later saves.
		enterNameLabel.text = sender.text;
	}
	
	private void onKeyboardDidStop (KeyboardController sender) {
		enterNameDialog.transform.position -= new Vector3 (0f, 0.85f, 0f);
	}
	
	/***********************************
				2D Dialog
	************************************/
	private void showDialog (GameObject dialog) {
		// Showing any dialog switches input to Dialog, and hiding any dialog switches back to
		// Normal even if another dialog is open. That is why swapping dialogs always hides one
		// before showing the next.
		inputMode = InputMode.Dialog;
		dialog.SetActiveRecursively (true);
	}
	
	private void hideDialog (GameObject dialog) {
		inputMode = InputMode.Normal;
		dialog.SetActiveRecursively (false);
	}
	
	private void dialogGui3DButtonPressEnd(GameObject button) {
		// Only the name dialog and the warning dialog react to button releases here.
		if (enterNameDialog.active) {
			if (button == enterNameBtn) {
				if (!KeyboardController.sharedInstance.isGettingInput)
					StartCoroutine ("delayShowKeyboard");
			} else if (button == enterNameCancelButton) {
				hideDialog (enterNameDialog);
				Popup3DManager.Enable (true);
			} else if (button == enterNameConfirmButton) {
				// An empty name is not saved: the warning dialog replaces the name dialog, and its
				// confirm button brings the name dialog back. Saving a name also marks the Factory
				// tutorial as done.
				if (enterNameLabel.text != string.Empty) {
					PlayerPrefs.SetInt ("isGarageViewToFactoryTutorialDoneOnce", 1);
					mainClass.saveCarName (currentSelectedCar, enterNameLabel.text);
					Popup3DManager.Enable (true);
					hideDialog (enterNameDialog);
				} else {
					hideDialog (enterNameDialog);
					showDialog (warningDialog);
				}
				
			}
		} else if (warningDialog.active) {
			if (button == warningConfirmButton) {
				hideDialog (warningDialog);
					showDialog (enterNameDialog);
			}
		}
	}
	
	private void dialogOnTouchEnded(UITouch touch) {
	}
	
	private void dialogUIButtonIsUp(GUITexture gt) {
	}
	
	private void deleteCurrentCar () {
		// The slot's object is replaced by a new placeholder at the same position and angle, so
		// the layout stays intact. The labels then switch to the empty-slot state.
		mainClass.delcar(currentSelectedCar);
		Vector3 position = currentCars[currentSelectedCar].transform.position;
		Destroy (currentCars [currentSelectedCar]);
		currentCars [currentSelectedCar] = (GameObject) Instantiate (emptycar);
		currentCars [currentSelectedCar].transform.position = position;
        currentCars [currentSelectedCar].transform.eulerAngles = new Vector3 (0f, 315f, 0f);
		editOrCreate (currentSelectedCar);
	}
	
	/***********************************
				3D Marketing 
	************************************/
	private void initMarketing () {
	}
	
	public void marketingViewControllerDidLoad (MarketingViewController sender) {
		// The marketing view starts hidden. showMarketing and marketingViewControllerDidQuit
		// toggle it together with inputMode and IsShowingMarketing.
		marketingVC.hideView ();
	}
	
	private void showMarketing () {
		inputMode = InputMode.Marketing;
		marketingVC.showView ();
		IsShowingMarketing = true;
	}
	
	public void marketingViewControllerDidQuit (MarketingViewController sender) {
		inputMode = InputMode.Normal;
		marketingVC.hideView ();
		IsShowingMarketing = false;
		
		// Leaving marketing during the InMarketing step moves the tutorial to Finish and hooks the
		// popup listener. The Finish step then runs in startTutorialMaskMode when the next content
		// popup closes.
		if (_isInTutorialMaskMode && CurrentTutorialMaskState == TutorialMaskState.InMarketing) {
			Debug.Log ("Action Complete: tutorial finished");
			registerPopup3DListener ();
			_showTutorialFinishRatingBox = true;
			
			CurrentTutorialMaskState = TutorialMaskState.Finish;
			PlayerPrefs.SetInt ("isGarageViewToMarketingTutorialDoneOnce", 1);
		}
	}
	
	///===========
	public void goToOpitions() {
		OptionScreenManager.GetInstance();
	}
	
	public void goToGC() {
        GameCenterBinding.showLeaderboardWithTimeScope (GameCenterLeaderboardTimeScope.AllTime);
		FlurryController.LogEvent ("Game Center Btn in " + Application.loadedLevelName);
		Debug.Log ("Game Center");
	}
}
