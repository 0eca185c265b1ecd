/*
 * Runs the building selection screen, which has a horizontally scrolling strip of building
 * buttons, a buy panel for the selected building's price, and done and buy buttons. showView takes
 * over the GUI3DButton delegate, slides the panels and highlights the current building. hideView
 * hands the delegate back and then either keeps a purchased selection or rebuilds the building the
 * player had on entry. Only the first finger is tracked: a drag low on the screen switches to
 * scroll bar mode, and button presses are ignored while the strip still moves. Purchases go
 * through the shared PurchaseViewController, whose transaction holds the selected building.
 */
using UnityEngine;
using System.Collections;

public class BuildingViewController : UIViewController {

    public static int referencingScreenWidth2D = 960;
    public static int referencingScreenHeight2D = 640;
    public static int referencingScreenWidth = 960;
    /// <summary>
    /// This is a fraction of the 960 reference width, and multiplying by Screen.width turns it into
    /// pixels, so 10/960 × 1920 gives 20 pixels. It depends on referencingScreenWidth being
    /// declared, and so initialised, above it.
    /// </summary>
    public static float draggingGestureThreshold = 10f / referencingScreenWidth;
    /// <summary>
    /// The mode stays Normal until a drag near the bottom switches it to DragScrollBar, and
    /// releasing the tracked finger returns it to Normal.
    /// </summary>
    private enum InputMode
    {
        Normal,
        Dialog,
        DragScrollBar,
    }

	public static BuildingViewController sharedInstance;
	InputMode inputMode;
	MainClass mainClass;
	
	public Transform[] panels;
	public Vector3[] panelSecondPoss;
	public float changeDMAnimationDuration;
	/// <summary>
	/// Holds the fingerId of the only touch acted on, or -1 when no touch is tracked.
	/// </summary>
	int firstTouchID = -1;

    /// <summary>
    /// Index of the highlighted building, -1 until the first selection.
    /// </summary>
    int buildingModeType = -1;
    PurchaseViewController pvc;


    /// <summary>
    /// showView saves the delegate here and hideView puts it back.
    /// </summary>
    MonoBehaviour previousButtonDelegate = null;
    /// <summary>
    /// Names the building that hideView rebuilds, and it moves to the current selection only once
    /// that building has been purchased.
    /// </summary>
    int restoringBuildingIndex;

    /// <summary>
    /// Divides both axes by the width alone, so x spans 0–1 and y spans 0 to height/width; at
    /// 960×640, the point (480, 64) becomes (0.5, about 0.067).
    /// </summary>
    Vector2 posFrom2DTo3D(Vector2 pos)
    {
        return pos / Screen.width;
    }
	// Use this for initialization
	void Awake () {
		// Set in Awake so the instance exists before any Start runs.
		sharedInstance = this;
	}

	/// <summary>
	/// initDialog runs first so that pvc is ready. initMenuPage creates scrollBarController, which
	/// menuViewDidShow and button presses need, and only then is the saved building built.
	/// </summary>
	void Start () {
		mainClass = MainClass.sharedInstance;
		initDialog();
		initNormalUI();
		initMenuPage();
		CreatePlayerBuilding.sharedInstance.createBuilding(mainClass.getCurrentBuildingIndex());
		FlurryController.LogEvent("Scene Visit", "Scene", "Building View");
	}

	override public void Update () {
        base.Update();
		menuPageUpdate ();
	}

    #region GUI3DButton Delegate

    public void gui3DButtonPressBegin(GameObject button)
    {
    }

    /// <summary>
    /// Every release goes to this screen's own handler first and then to the purchase controller.
    /// </summary>
    public void gui3DButtonPressEnd(GameObject button)
    {
        normalGUI3DButtonPressEnd(button);
        dialogGUI3DButtonPressEnd(button);
    }

    public void gui3DButtonPressCancel(GameObject button)
    {
    }

    #endregion

    #region Input

    /// <summary>
    /// Only the first finger down is remembered, and other fingers are ignored until it lifts.
    /// </summary>
    override public void OnTouchBegan(UITouch touch)
    {
        if (firstTouchID == -1)
        {
            firstTouchID = touch.fingerId;
        }
    }
    override public void OnTouchMoved(UITouch touch)
    {
        // Compares this frame's movement in pixels against the threshold scaled to the screen
        // width.
        bool isDraggingGesture = Mathf.Abs(touch.deltaPosition.magnitude) > draggingGestureThreshold * Screen.width;
        if (firstTouchID == touch.fingerId)
        {
            // While a dialog or popup is open, drags neither scroll the strip nor change the mode.
            if (pvc.dialogManager.isShowingDialog() || Popup3DManager.IsShowingPopup())
            {
                return;
            }
            switch (inputMode)
            {
                case InputMode.Normal:
                    // The move that switches into DragScrollBar does not scroll anything itself;
                    // scrolling starts with the next move.
                    if (isDraggingGesture)
                    {
                        normalUIDidDrag(touch);
                    }
                    break;
                case InputMode.DragScrollBar:
                    dragScrollBarDidDrag(touch);
                    break;
            }
        }
    }

    override public void OnTouchEnded(UITouch touch )
    {
        deregisterTouch(touch);
    }

    override public void OnTouchCanceled(UITouch touch)
    {
        deregisterTouch(touch);
    }

    /// <summary>
    /// Only releasing the tracked finger clears tracking and leaves scroll bar mode.
    /// </summary>
    protected void deregisterTouch(UITouch touch)
    {
        if (touch.fingerId == firstTouchID)
        {
            if (inputMode == InputMode.DragScrollBar)
            {
                inputMode = InputMode.Normal;
            }
            firstTouchID = -1;
        }
    }
    #endregion

    #region PanelChange
    /// <summary>
    /// Tweens panel panelIndex in local space either to its second position or back to the origin.
    /// panels and panelSecondPoss need at least three entries, because indexes 0–2 are used.
    /// </summary>
    void setPanelToSecondPos(int panelIndex, bool isSecond)
	{
        iTween.MoveTo(panels[panelIndex].gameObject, iTween.Hash("position",isSecond?panelSecondPoss[panelIndex]:Vector3.zero, "islocal",true,"time",changeDMAnimationDuration));
    }
    #endregion

    #region Dialog

    /// <summary>
    /// Takes the shared purchase controller and makes this screen its delegate. Touch, show and
    /// price code all use pvc, so Start runs this first.
    /// </summary>
    void initDialog()
    {
        pvc = PurchaseViewController.sharedInstance;
        pvc.controllerDelegate = this;
        pvc.init();
    }


    void dialogGUI3DButtonPressEnd(GameObject button)
    {
        pvc.dialogGUI3DButtonPressEnd(button);
    }

    public void purchaseDialogDidHideAllDialog()
    {
        updateCurrentBuilding();
    }



    /// <summary>
    /// Fills the price labels from the transaction, after which updateCurrentBuilding decides the
    /// panel: hidden if the building is owned, shown otherwise, whatever the price.
    /// </summary>
    void purchaseDialogDidTransactionUpdate()
    {
        showPrice(pvc.transaction);
        updateCurrentBuilding();
    }

    #endregion

    /// <summary>
    /// Panel 0 slides home and panels 1 and 2 slide out, and hideView does the reverse.
    /// </summary>
    public void showView()
    {
        previousButtonDelegate = GUI3DButton.buttonDelegate;
        GUI3DButton.buttonDelegate = this;
        // Remembers the building shown on entry so that leaving on an unbought preview can restore
        // it.
        restoringBuildingIndex = mainClass.getCurrentBuildingIndex();
        setPanelToSecondPos(0, false);
        setPanelToSecondPos(1, true);
        setPanelToSecondPos(2, true);
        normalUIViewDidShow();
        menuViewDidShow();

    }

    public void hideView()
    {
        GUI3DButton.buttonDelegate = previousButtonDelegate;
        // The two indexes match when the selection is the entry building or was bought here. For
        // example, entering on 2 and previewing unbought 5 rebuilds 2, while buying 5 makes both
        // 5, so 5 is saved.
        if (buildingModeType != restoringBuildingIndex)
        {

            CreatePlayerBuilding.sharedInstance.createBuilding(restoringBuildingIndex);
        }
        else
        {
            mainClass.setCurrentBuildingIndex(buildingModeType);
        }
        setPanelToSecondPos(0, true);
        setPanelToSecondPos(1, false);
        setPanelToSecondPos(2, false);
        normalUIViewDidHide();
		menuViewDidHide ();
    }

    #region Normal UI

    public GameObject touchBlock;
    public GameObject doneButton;
    public GameObject buyButton;
    public GameObject buyPanel;
    public TextMesh priceLabelCoin;
    public TextMesh priceLabelCP;

    /// <summary>
    /// Captured once in Start, before any bounce tween has changed the scale.
    /// </summary>
    Vector3 buyButtonOrgScale;

    void initNormalUI()
    {
        buyButtonOrgScale = buyButton.transform.localScale;
    }

    void normalUIViewDidShow()
    {
        touchBlock.active=true;
    }
    void normalUIViewDidHide()
    {
        touchBlock.active=false;
        hideBuyPanel();
    }

    public static float buttonBounceScale = 1.2f;
    public static float bounceTime = 0.5f;
    public static float scrollSpeedTheoshold = 0.5f;

    /// <summary>
    /// Loops the scale between its current value and orgScale × 1.2 every 0.5 s, ignoring time
    /// scale so the bounce keeps moving while the game is paused. Basing the target on orgScale
    /// stops it from growing when the method is called again.
    /// </summary>
    void enableButtonBounce(GameObject BounceObject, Vector3 orgScale)
    {
        Vector3 changeScale = new Vector3(buttonBounceScale, buttonBounceScale,buttonBounceScale);
        Hashtable hash = iTween.Hash
                             ("x", orgScale.x * (changeScale.x),
                              "y", orgScale.y * (changeScale.y),
                              "z", orgScale.z * (changeScale.z),
                              "time", bounceTime,
                              "looptype", iTween.LoopType.pingPong,
                              "ignoretimescale", true);
        iTween.ScaleTo(BounceObject, hash);
    }
    void showBuyPanel()
    {
        buyPanel.SetActiveRecursively(true);
        enableButtonBounce(buyButton,buyButtonOrgScale);
    }


    void hideBuyPanel()
    {
        buyPanel.SetActiveRecursively(false);
    }

    /// <summary>
    /// A price of zero or less leaves its label empty. For example, coin 500 and cp 0 give "500"
    /// and a blank car-point label, and the panel is shown.
    /// </summary>
    void showPrice(InGameTransaction transaction)
    {
        int coin = transaction.totalCoinPrice();
        int cp = transaction.totalCPPrice();
        priceLabelCoin.text = string.Empty;
        priceLabelCP.text = string.Empty;
        if (coin > 0)
        {
            priceLabelCoin.text += coin.ToString();
        }
        if (cp > 0)
        {
            priceLabelCP.text += cp.ToString();
        }
        if (coin > 0 || cp > 0)
        {
            buyPanel.SetActiveRecursively(true);
            showBuyPanel();
        }
        else
        {
            hideBuyPanel();
        }

    }

    void normalGUI3DButtonPressEnd(GameObject button)
    {
        if (button == doneButton)
        {
            hideView();
        }
        else if (button == buyButton)
        {
            pvc.showDialog(pvc.buyDialog);
        }
        else
        {
            // A release while the strip is still moving more than 0.5 counts as part of a scroll
            // and selects nothing.
            if(Mathf.Abs(scrollBarController.movingDistant) > scrollSpeedTheoshold)return;
            // The pressed collider is a child of a building button, so its parent is what gets
            // matched against menuButtons. If nothing matches, the index stays -1 and nothing
            // happens.
            int buttonIndex = -1;
            for (int i = 0; i < menuButtons.Length; i++)
            {
                if (menuButtons[i] == button.transform.parent.gameObject)
                {
                    buttonIndex = i;
                    break;
                }
            }
            if (buttonIndex != -1)
            {
                menuButtonOnPressed(buttonIndex);
            }
        }
    }



    void normalUIDidDrag(UITouch touch)
    {
        // Unity screen y grows upward, so this holds only for touches near the bottom. For
        // example, with scrollBarHeight 0.2 on a 960-wide screen, y must be below 192 pixels.
        if (posFrom2DTo3D(touch.position).y < scrollBarHeight)
        {
            inputMode = InputMode.DragScrollBar;
        }
    }

    #endregion

    #region MenuPage

    public float scrollBarHeight;
    public GameObject scrollBar;
    ScrollBar scrollBarController;

    public static float gui3DScreenHeight = 10;
	public static float gui3DScreenWidth = 15;
	public static int scrollBarItemCountPerPage = 4;
	/// <summary>
	/// Evaluated once using the screen height at class initialisation, so at 640 pixels it is
	/// 10/640 × 2 = 0.03125.
	/// </summary>
	public static float scrollBarSensitivity = gui3DScreenHeight/Screen.height*2;
	GameObject[] menuButtons;
	/// <summary>
	/// The player level that the lock images reflect. It starts at 0, so locks stay until the level
	/// differs from 0.
	/// </summary>
	int displayingLevel = 0;
    void initMenuPage()
    {
        selectBuildingPage();
    }
	/// <summary>
	/// Runs every frame from Update, but the lock check does work only when the player level
	/// changes.
	/// </summary>
	void menuPageUpdate()
	{
        updateBuildingButtonDisplay();
		
	}
	/// <summary>
	/// Highlights the saved building, which also sets it on the transaction, and then resets the
	/// scrolling.
	/// </summary>
	void menuViewDidShow()
	{
		selectBuildingButton(mainClass.getCurrentBuildingIndex()); 
		scrollBarController.resetScrolling();       
	}
	void menuViewDidHide()
	{
		deselectBuildingButton (buildingModeType);
	}
    void menuButtonOnPressed(int index)
    {
        buildingButtonOnPressed(index);
    }
    void dragScrollBarDidDrag(UITouch touch)
    {
        scrollBarController.moveTargetScrollPos(touch.deltaPosition.x);
    }

    /// <summary>
    /// Called once from Start. It adds the ScrollBar component and builds one button per building,
    /// inserting each into the strip at its building index.
    /// </summary>
    void selectBuildingPage()
    {
		int count = mainClass.buildingCount ();
		scrollBarController = scrollBar.AddComponent<ScrollBar>();
		scrollBarController.setup(0, gui3DScreenWidth,scrollBarSensitivity,scrollBarItemCountPerPage,count,true, true);
		scrollBarController.additionalFrameWidth(0.625f);
		menuButtons = new GameObject[mainClass.buildingCount()];
		for(int i=0;i<mainClass.buildingCount ();i++)
		{
			BuildingModelConstant bmc = mainClass.getBMC(i);
			// Every button comes from the same prefab, and the child paths below must exist in it,
			// because a Find that returns null would throw on .gameObject.
			GameObject button = (GameObject)Instantiate (Resources.Load("prefab/icon/BuildingButton"));
			menuButtons[i]=button;
			scrollBarController.insertItemAt(button,i);
			GameObject icon = button.transform.Find ("icon").gameObject;
			TextMesh priceCoin = button.transform.Find ("price/coin icon/coin").gameObject.GetComponent<TextMesh>();
			TextMesh priceCP = button.transform.Find ("price/cp icon/cp").gameObject.GetComponent<TextMesh>();
			GameObject coinIcon = button.transform.Find("price/coin icon").gameObject;
			GameObject cpIcon = button.transform.Find("price/cp icon").gameObject; 
			icon.renderer.material.SetTexture("_MainTex", (Texture2D)Resources.Load(bmc.uiPath));
			// A price of -1 hides that currency's icon and amount.
			if(bmc.coin == -1)
			{coinIcon.SetActiveRecursively(false);
			}
			else
			{coinIcon.SetActiveRecursively(true);
				priceCoin.text=""+bmc.coin;}
			if(bmc.carPoint == -1)
			{cpIcon.SetActiveRecursively(false);
			}
			else
			{cpIcon.SetActiveRecursively(true);
				priceCP.text=""+bmc.carPoint;}
			// Removes the price from buttons of buildings that are already bought.
			updateBuildingButton(i);
				}
        updateBuildingLevelLock();
	}
	
    /// <summary>
    /// Destroys the price child once the building is purchased, and the null check lets repeated
    /// calls pass harmlessly.
    /// </summary>
    void updateBuildingButton(int index)
    {
        GameObject button = menuButtons[index];
        if (mainClass.isBuildingPurchased(index))
        {
            Transform price = button.transform.Find("price");
            if (price != null)
            {
                GameObject.Destroy(price.gameObject);
            }
        }
    }




    /// <summary>
    /// Whenever the player level changes, this destroys the lock child of every building button.
    /// </summary>
    void updateBuildingLevelLock()
    {
        if (mainClass.getPlayerLevel() != displayingLevel)
        {
            displayingLevel = mainClass.getPlayerLevel();
            for (int i = 0; i < mainClass.buildingCount(); i++)
            {
                Transform lockImage = menuButtons[i].transform.Find("lock");
                if (lockImage != null)
                {
                    GameObject.Destroy(lockImage.gameObject);
                }
            }
        }
    }

    
    void updateBuildingButtonDisplay()
    {
        updateBuildingLevelLock();
        
    }

    /// <summary>
    /// Hiding the "bk off" background marks the button as selected, and the transaction's building
    /// is set to the same index.
    /// </summary>
    void selectBuildingButton(int index)
    {
        buildingModeType = index;
		GameObject button = menuButtons[index];
		GameObject background = button.transform.Find("bk off").gameObject;
		background.SetActiveRecursively(false);
        pvc.transaction.setBuilding(index);
	}

	void deselectBuildingButton(int index)
	{
		GameObject button = menuButtons[index];
		GameObject background = button.transform.Find("bk off").gameObject;
		background.SetActiveRecursively(true);
	}
	
    /// <summary>
    /// Pressing the already selected building does nothing. Otherwise the old highlight is cleared
    /// (skipped while it is -1), and the pressed building is built, highlighted and checked for the
    /// buy panel.
    /// </summary>
    void buildingButtonOnPressed(int index)
    {
        if (index == buildingModeType)
        {
            return;
        }

		if (buildingModeType != -1) {
			deselectBuildingButton(buildingModeType);
		}

        CreatePlayerBuilding.sharedInstance.createBuilding(index);
        selectBuildingButton(index);
        updateCurrentBuilding();
	}


    void purchaseDialogDidPurchaseSuccess()
    {
        Debug.Log("Buy Building: " + buildingModeType);
        FlurryController.LogEvent("Buy Building", "Building Index", buildingModeType.ToString());
    }

    /// <summary>
    /// An owned selection hides the buy panel, becomes the building hideView keeps, and loses its
    /// price tag. An unowned selection shows the buy panel.
    /// </summary>
    void updateCurrentBuilding()
    {
        if (mainClass.isBuildingPurchased(buildingModeType))//Purchased!
        {
            hideBuyPanel();
            restoringBuildingIndex = buildingModeType;
            updateBuildingButton(buildingModeType);
        }
        else
        {
            showBuyPanel();
        }
    }

    #endregion

}
