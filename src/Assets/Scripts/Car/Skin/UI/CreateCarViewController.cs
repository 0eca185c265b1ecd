/*
 * Runs the car-editing screen. It builds a car from the current save slot on a rotating stage,
 * shows part items and per-item colours and textures in scrolling 3D button bars, and prices
 * unowned choices through the shared purchase controller's transaction. Touch callbacks are routed
 * by inputMode and displayMode, and button presses arrive through the static GUI3DButton delegate
 * that Awake sets. Start has to run its init steps in order, because the first item page already
 * uses the purchase controller. Before the game goes back to the Garage, any unowned item, colour
 * or texture is swapped back to a snapshot of the last owned setup, so only owned choices are
 * saved.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

public class CreateCarViewController : UIViewController
{
	/// <summary>
	/// Selects which tab the paint panel shows. On the texture tab, button 0 is "no texture" and
	/// button j shows texture j - 1.
	/// </summary>
	private enum CNTPageType
	{
		ColorPage,
		TexturePage
	}

	/// <summary>
	/// Guards camera movement. ChangePos is held while an iTween move runs, and pinch zoom is
	/// ignored during that time.
	/// </summary>
	private enum CameraMoveState
	{
		None,
		ChangePos,
		ChangeDis
	}

	/// <summary>
	/// Each value is used as an index into cameraPoss, and Center (0) is the base that camOffset is
	/// measured from.
	/// </summary>
	private enum CameraPosOption
	{
		Center,
		Left,
		Full
	}

	/// <summary>
	/// Picks the layout: the item list, the colour/texture paint panel, or full screen with the
	/// panels faded out.
	/// </summary>
	private enum DisplayMode
	{
		CarItem,
		ColorAndTexture,
		FullScreen
	}

	/// <summary>
	/// Decides what a moving first finger does. Normal waits for a drag past the threshold and then
	/// switches to one of the drag modes, and Dialog sends button presses to the back dialog only.
	/// </summary>
	private enum InputMode
	{
		Normal,
		RotateCar,
		DragCarItemMenu,
		Dialog,
		DragColorMenu,
		EnlargeCar
	}

	/// <summary>
	/// Each value is used as an index into panels, panelFirstPoss and panelSecondPoss, so the
	/// inspector arrays must follow this order.
	/// </summary>
	private enum PanelType
	{
		LeftPanel,
		RightPanel,
		BottomPanel,
		CenterPanel,
		FullScreenPanel,
		CPPanel
	}

	private static MainClass mainClass;

	/// <summary>
	/// Set in Start to the most recently started controller.
	/// </summary>
	private static CreateCarViewController _Instance;

	public static TutorialMask CurrentTutorialMask;

	public CreatePlayerBuilding cpb;

	/// <summary>
	/// True only when the slot held no car and a default car was built for it.
	/// </summary>
	public static bool isCreatingCar;

	public static bool isSaved;

	public static TutorialMaskState CurrentTutorialMaskState;

	private static int numOfPage;

	public static GameObject BackButton;

	public Transform uiWrapper;

	public GameObject backButton;

	public GameObject buyButton;

	public GameObject buyPanel;

	public TextMesh priceLabelCoin;

	public TextMesh priceLabelCP;

	public GameObject totalBar;

	public GameObject totalCoin;

	public GameObject totalCP;

	private string _username;

	public Transform menuItemBar;

	/// <summary>
	/// The static constructor sets numOfPage to 8, and it runs before any instance field
	/// initializer, so this array always has eight slots, one per part page.
	/// </summary>
	private GameObject[] menuButtons = new GameObject[CreateCarViewController.numOfPage];

	/// <summary>
	/// -1 means no page has been picked yet, so the first selectPage call skips disabling an old
	/// icon and restoring an old page.
	/// </summary>
	private int currentPage = -1;

	/// <summary>
	/// A texture index, where -1 means no texture. The matching texture-tab button is this value +
	/// 1.
	/// </summary>
	private int currentTexture = -1;

	public GameObject scrollBarBk;

	public Transform itemScrollBar;

	public Texture2D emptyItem;

	public static int referencingScreenWidth = 960;

	/// <summary>
	/// A fraction of screen width. Multiplied by Screen.width it gives 10 pixels at 960 wide and 20
	/// pixels at 1920 wide.
	/// </summary>
	public static float draggingGestureThreshold = 10f / CreateCarViewController.referencingScreenWidth;

	public static float doubleTapTimeThreshold = 0.3f;

	public float scrollBarSpeedDecayCoef = 0.97f;

	public float buttonBounceScale = 1.2f;

	public float bounceTime = 0.5f;

	public float autoRotateSpeed = 10f;

	public float manualRotateSensitiviey = -3f;

	public float manualMoveSensitiviey = -30f;

	public float manualRotateDecayCoef = 0.97f;

	private Vector3 _buyButtonOrgScale;

	private bool _isInTutorialMaskMode;

	public GameObject rotateCar;

	public GameObject stage;

	private bool checkscroll;

	private float _rotateCarSpeed;

	private bool _isTouchMoving;

	public static int referencingScreenWidth2D = 960;

	public static int referencingScreenHeight2D = 640;

	public static int itemScrollBarItemCountPerPage = 4;

	/// <summary>
	/// The most scroll-bar movingDistant at which a release still counts as a tap on an item, and
	/// not as the end of a scroll.
	/// </summary>
	public static float scrollSpeedTheoshold = 0.5f;

	public static float gui3DScreenHeight = 10f;

	public static int cntScrollItemCountPerPage = 4;

	/// <summary>
	/// About 0.208 of screen width. In cntOnTouchDrag, touches with x greater than about 0.792 (760
	/// px at 960 wide) count as the colour menu bar.
	/// </summary>
	public static float cntMenuBarWidth = 200f / CreateCarViewController.referencingScreenWidth2D;

	/// <summary>
	/// About 0.729 of screen width. In cntOnDoubleTap, double taps to the left of this (700 px at
	/// 960 wide) open full screen.
	/// </summary>
	public static float cntCarModeWidth = 700f / CreateCarViewController.referencingScreenWidth2D;

	public CarObject currentCar;

	private bool clickingUI;

	private int firstTouchID = -1;

	private int secondTouchID = -1;

	/// <summary>
	/// Index 0 holds the last position of firstTouchID and index 1 the last position of
	/// secondTouchID. Pinch distance is measured between them.
	/// </summary>
	private Vector3[] touchPositions = new Vector3[2];

	private CarPartType currentCarPartType;

	private int currentColor;

	/// <summary>
	/// Which attachment place the equipped item uses on the current part. setNextPlaceIndex
	/// advances it when the same item is tapped again.
	/// </summary>
	private int currentItemPlaceIndex;

	/// <summary>
	/// -1 means the part is empty (the delete button is selected). selectItemPage sets -2 so that
	/// deselectCarItem does nothing and any index passed to selectCarItem counts as a new item.
	/// </summary>
	private int currentItemIndex;

	/// <summary>
	/// Indexed by item index, so itemButtons[i] belongs to item i. The delete button is kept apart
	/// in deleteButton.
	/// </summary>
	private CarItemButton[] itemButtons;

	private CarItemButton deleteButton;

	private int usingSlot;

	public GameObject paintButton;

	public GameObject paintButtonIcon;

	public GameObject colorTabButton;

	public GameObject textureTabButton;

	public GameObject addCPButton;

	public float cntTapButtonHeight;

	private Texture2D paintTex;

	public Transform colorScrollBar;

	public static float scrollBarSensitivity;

	public static float scrollBarSensitivity_vertical;

	private DisplayMode displayMode;

	private DisplayMode previousDisplayMode;

	private InputMode inputMode;

	private float firstTouchPreviousEndTime;

	private float previousTouchDistant;

	public GameObject takePhotoButton;

	public GameObject backDialog;

	public GameObject backSaveButton;

	public GameObject backWithoutSaveButton;

	public GameObject backCancelButton;

	public TextMesh carPower;

	public TextMesh carCreative;

	public TextMesh carAppear;

	public TextMesh itemPower;

	public TextMesh itemCreative;

	public TextMesh itemAppear;

	public GameObject itemInfo;

	private float touchDistant;

	private ScrollBar carItemScrollBarController;

	private ScrollBar cntScrollBarController;

	/// <summary>
	/// Snapshot of the last owned item, place, colour and texture for the current part.
	/// restoreIfItemUnpurchased puts these back when the car shows something that hasn't been
	/// bought.
	/// </summary>
	private int restoringItemIndex;

	private int restoringPlaceIndex;

	private int restoringColorIndex;

	private int restoringTextureIndex;

	private GameObject[] cntMenuButtons;

	private CNTPageType cntPageType;

	public Transform[] panels;

	/// <summary>
	/// Local panel positions for each layout. Most panels are rescaled to the aspect ratio in
	/// setPanelToSecondPos, but the right panel's positions are set in initPanelsPos and used as
	/// they are.
	/// </summary>
	public Vector3[] panelSecondPoss;

	public Vector3[] panelFirstPoss;

	private CameraMoveState cameraMoveState;

	private CameraPosOption previousCPO;

	/// <summary>
	/// Offset of the chosen camera position from the Center position. updateEnlargeCar adds it so
	/// that zooming keeps the horizontal framing of the current layout.
	/// </summary>
	private Vector3 camOffset = Vector3.zero;

	private DialogManager dialogManager = new DialogManager();

	/// <summary>
	/// Divides both axes by Screen.width, so x runs from 0 to 1 across the screen and y is measured
	/// in the same units. For example, x = 800 on a 960-wide screen gives about 0.833.
	/// </summary>
	private Vector2 posFrom2DTo3D(Vector2 pos)
	{
		return pos / Screen.width;
	}

	protected void Awake()
	{
		// The delegate is static, so button presses go to whichever controller woke last.
		GUI3DButton.buttonDelegate = this;
	}

	protected void Start()
	{
		// initPurchaseDialog must come before initEditCar, because selectPage(0) inside
		// initEditCar clears pvc.transaction. initPanelsPos must come before any setDisplayMode
		// call moves the right panel.
		CreateCarViewController.mainClass = MainClass.sharedInstance;
		CreateCarViewController.mainClass.showProfileBar();
		CreateCarViewController.mainClass.showCarNameBar();
		CreateCarViewController._Instance = this;
		CurrentTutorialMaskState = TutorialMaskState.None;
		CreateCarViewController.BackButton = this.backButton;
		CreateCarViewController.isSaved = false;
		CreateCarViewController.scrollBarSensitivity = 0.04f;
		CreateCarViewController.scrollBarSensitivity_vertical = 0.05f;
		this.initPurchaseDialog();
		this.initPanelsPos();
		this.initCarBase();
		this.initEditCar();
		this.initCNT();
		this.initButton();
		this.registerListeners();
		this.backButton.SetActiveRecursively(!this._isInTutorialMaskMode);
		FlurryController.LogEvent("Scene Visit", "Scene", Application.loadedLevelName);
		// Records in PlayerPrefs that this screen has been entered at least once.
		PlayerPrefs.SetInt("isCreateCarViewTutorialMaskEnteredOnce", 1);
	}

	private void initPanelsPos()
	{
		// The right panel's placement in the editor becomes its second (item-mode) position. Its
		// first position is worked out by the panel's own component from its exposed width.
		this.panelSecondPoss[1] = this.panels[1].localPosition;
		FactoryRightPanel rightPanel = this.panels[1].GetComponent<FactoryRightPanel>();
		this.panelFirstPoss[1] = rightPanel.computeAdaptedPos(rightPanel.exposedPortionWidth_lengthed);
	}

	private void registerListeners()
	{
		if (this._isInTutorialMaskMode)
		{
			// The handler is added only in tutorial mode, and it removes itself once conditions
			// are met.
			Popup3D.OnDestroy += this.OnPopup3DDestroy;
		}
	}

	private void removeListeners()
	{
		this.removePopup3DListeners();
	}

	private void removePopup3DListeners()
	{
		Popup3D.OnDestroy -= this.OnPopup3DDestroy;
	}

	private void OnPopup3DDestroy(Popup3D p3d)
	{
		// Unity's overloaded equality makes a destroyed component compare equal to null, so this
		// branch runs after the controller has been destroyed and unsubscribes the handler.
		if (this == null)
		{
			this.removePopup3DListeners();
		}
		else if (Popup3DManager.GetNumInstance() == 0 && CreateCarViewController.mainClass.areAllCarSlotsEmpty())
		{
			this.removePopup3DListeners();
		}
	}

	private void loadLevel(string level)
	{
		// endUI brings back the profile bar detail that full-screen mode hides, before the scene
		// changes.
		this.endEditCar();
		this.endUI();
		LoadScene.LoadLevel(level);
	}

	private void updateCarInfo()
	{
		SDItem carProperty = CreateCarViewController.mainClass.getCarProperty(this.currentCar);
		// Concatenating with string.Empty turns each numeric stat into text.
		this.carPower.text = string.Empty + carProperty.power;
		this.carAppear.text = string.Empty + carProperty.appearance;
		this.carCreative.text = string.Empty + carProperty.creativity;
	}

	private void updateItemInfo()
	{
		// Negative covers both the empty part (-1) and the -2 placeholder used while a page is
		// being built.
		if (this.currentItemIndex < 0)
		{
			this.itemInfo.SetActiveRecursively(false);
			return;
		}
		this.itemInfo.SetActiveRecursively(true);
		SDItem carItemProperty = CreateCarViewController.mainClass.getCarItemProperty(this.currentCarPartType, this.currentItemIndex);
		this.itemPower.text = carItemProperty.power.ToString();
		this.itemCreative.text = carItemProperty.creativity.ToString();
		this.itemAppear.text = carItemProperty.appearance.ToString();
	}

	public override void Update()
	{
		base.Update();
		// Runs the stage spin every frame, which lets a flick keep turning the car after the
		// finger lifts.
		this.carBaseKick();
	}

	public void gui3DButtonPressBegin(GameObject button)
	{
	}

	public void gui3DButtonPressEnd(GameObject button)
	{
		this.clickingUI = false;
		// Presses in any mode other than Normal or Dialog are dropped. In Normal mode, the
		// purchase controller sees the same press after this controller has handled it.
		switch (this.inputMode)
		{
		case InputMode.Normal:
			this.normalGUI3DButtonPressEnd(button);
			this.purchaseDialogGUI3DButtonPressEnd(button);
			break;
		case InputMode.Dialog:
			this.dialogGUI3DButtonPressEnd(button);
			break;
		}
	}

	public void gui3DButtonPressCancel(GameObject button)
	{
	}

	private PurchaseViewController pvc;

	public void normalGUI3DButtonPressEnd(GameObject button)
	{
		if (button == this.paintButton)
		{
			if (this.displayMode == DisplayMode.CarItem)
			{
				// The paint button acts as a toggle. Going into paint mode swaps its icon for the
				// current part's "_on" icon, and leaving restores the generic paint texture.
				this.setDisplayMode(DisplayMode.ColorAndTexture);
				string[] partIconNames = new string[]
				{
					"Body",
					"Wheel",
					"Front_Item",
					"Back_Item",
					"Top_Item",
					"Side_Item",
					"Asset_Item",
					"Pipe_Item",
					"Background"
				};
				// partIconNames is indexed by the CarPartType value, so part types 0 to 8 map to
				// these nine names in this order.
				Texture2D partIcon = (Texture2D)Resources.Load("texture/MenuIcon/" + partIconNames[(int)this.currentCarPartType] + "_on");
				this.paintButtonIcon.renderer.material.SetTexture("_MainTex", partIcon);
				if (this._isInTutorialMaskMode && CreateCarViewController.CurrentTutorialMaskState == TutorialMaskState.ColorGroup)
				{
					CreateCarViewController.OnTutorialMaskStateEnd();
				}
				return;
			}
			else if (this.displayMode == DisplayMode.ColorAndTexture)
			{
				this.setDisplayMode(DisplayMode.CarItem);
				this.paintButtonIcon.renderer.material.SetTexture("_MainTex", this.paintTex);
				if (this._isInTutorialMaskMode && CreateCarViewController.CurrentTutorialMaskState == TutorialMaskState.ColorGroup2)
				{
					CreateCarViewController.OnTutorialMaskStateEnd();
				}
			}
		}
		else if (button == this.backButton)
		{
			this.showDialog(this.backDialog);
			if (this._isInTutorialMaskMode && CreateCarViewController.CurrentTutorialMaskState == TutorialMaskState.ExitFactory)
			{
				CreateCarViewController.OnTutorialMaskStateEnd();
			}
		}
		else if (button == this.buyButton)
		{
			this.pvc.showDialog(this.pvc.buyDialog);
		}
		else if (button == this.addCPButton)
		{
			// When the offer wall is on, a warning dialog with an empty title is shown in place of
			// the buy-CP panel.
			if (ComponentController.IsOn_OfferWall)
			{
				this.pvc.showDialog(this.pvc.buyWarningDialog);
				this.pvc.buyWarningTitle.GetComponent<TextMesh>().text = string.Empty;
			}
			else
			{
				this.pvc.showBuyCPPanel();
			}
		}
		else
		{
			// Any button not handled above goes to the handler for the current layout. Full-screen
			// mode has no handler here, so presses in it are ignored.
			switch (this.displayMode)
			{
			case DisplayMode.CarItem:
				this.carItemGUI3DButtonPressEnd(button);
				break;
			case DisplayMode.ColorAndTexture:
				this.cntGUI3DButtonPressEnd(button);
				break;
			}
		}
	}

	public static void OnTutorialMaskStateEnd()
	{
	}

	private void initCarBase()
	{
		int currentBuildingIndex = CreateCarViewController.mainClass.getCurrentBuildingIndex();
		// Builds the player's building shown behind the car, based on the current building index.
		CreatePlayerBuilding.sharedInstance.createBuilding(currentBuildingIndex);
	}

	private void carBaseKick()
	{
		// Outside RotateCar the speed decays before the stage turns. After the turn it is zeroed
		// while a touch is in progress and otherwise decays again. For example, with coefficient
		// 0.97 and a speed of 100 and no touch, the stage turns at 97 this frame and the next
		// frame starts at 94.09.
		if (this.inputMode != InputMode.RotateCar)
		{
			this._rotateCarSpeed *= this.manualRotateDecayCoef;
		}
		// The speed is in degrees per second about the vertical axis, because it is multiplied by
		// Time.deltaTime.
		this.stage.transform.Rotate(Vector3.up * Time.deltaTime * this._rotateCarSpeed);
		if (this._isTouchMoving)
		{
			this._rotateCarSpeed = 0f;
		}
		else
		{
			this._rotateCarSpeed *= this.manualRotateDecayCoef;
		}
	}

	public override void OnTouchBegan(UITouch touch)
	{
		this._isTouchMoving = true;
		// The first finger down is tracked for drags and taps. A second finger starts a pinch only
		// in Normal mode, and the distance between the two is stored as the pinch baseline.
		if (this.firstTouchID == -1)
		{
			this.firstTouchID = touch.fingerId;
			this.touchPositions[0] = touch.position;
		}
		else if (this.secondTouchID == -1 && this.inputMode == InputMode.Normal)
		{
			this.inputMode = InputMode.EnlargeCar;
			this.secondTouchID = touch.fingerId;
			this.touchPositions[1] = touch.position;
			this.previousTouchDistant = (this.touchPositions[0] - this.touchPositions[1]).magnitude;
		}
	}

	public override void OnTouchMoved(UITouch touch)
	{
		if (this.secondTouchID != -1)
		{
			// The distance is read from the stored positions before this event's position is
			// written below.
			this.touchDistant = (this.touchPositions[0] - this.touchPositions[1]).magnitude;
		}
		if (!this.clickingUI)
		{
			if (this.firstTouchID == touch.fingerId)
			{
				this.touchPositions[0] = touch.position;
				// Dialogs and popups block drag, rotate and pinch from the first finger, but the
				// position is still recorded.
				if (this.pvc.dialogManager.isShowingDialog() || Popup3DManager.IsShowingPopup())
				{
					return;
				}
				switch (this.inputMode)
				{
				case InputMode.Normal:
					// A drag starts only after a per-event movement of more than 10 pixels at 960
					// wide. The layout then decides whether the drag rotates the car or scrolls a
					// menu.
					if (Mathf.Abs(touch.deltaPosition.magnitude) > CreateCarViewController.draggingGestureThreshold * Screen.width)
					{
						switch (this.displayMode)
						{
						case DisplayMode.CarItem:
							this.carItemOnTouchDrag(touch);
							break;
						case DisplayMode.ColorAndTexture:
							this.cntOnTouchDrag(touch);
							break;
						case DisplayMode.FullScreen:
							this.inputMode = InputMode.RotateCar;
							break;
						}
					}
					break;
				case InputMode.RotateCar:
					// Speed scales with screen width over 480. At 960 wide, a 5-pixel move gives 5
					// × -3 × 2 = -30 degrees per second.
					this._rotateCarSpeed = touch.deltaPosition.x * this.manualRotateSensitiviey * Screen.width / 480f;
					this._isTouchMoving = true;
					break;
				case InputMode.DragCarItemMenu:
					this.carItemScrollBarController.moveTargetScrollPos(touch.deltaPosition.x);
					break;
				case InputMode.DragColorMenu:
					this.cntScrollBarController.moveTargetScrollPos(touch.deltaPosition.y);
					break;
				case InputMode.EnlargeCar:
					this.updateEnlargeCar();
					break;
				}
			}
			else if (touch.fingerId == this.secondTouchID)
			{
				this.touchPositions[1] = touch.position;
				if (this.inputMode == InputMode.EnlargeCar)
				{
					this.updateEnlargeCar();
				}
			}
		}
		// Keeps the latest distance as the baseline for the next pinch ratio in updateEnlargeCar.
		this.previousTouchDistant = this.touchDistant;
	}

	public override void OnTouchEnded(UITouch touch)
	{
		this.deregisterTouch(touch);
	}

	public override void OnTouchCanceled(UITouch touch)
	{
		this.deregisterTouch(touch);
	}

	protected void deregisterTouch(UITouch touch)
	{
		// Lifting the first finger ends any drag and puts inputMode back to Normal. Lifting it
		// after a rotate leaves the last movement as spin speed, which carBaseKick then decays.
		if (touch.fingerId == this.firstTouchID)
		{
			if (this.inputMode == InputMode.DragCarItemMenu || this.inputMode == InputMode.DragColorMenu)
			{
				this.inputMode = InputMode.Normal;
			}
			else if (this.inputMode == InputMode.RotateCar)
			{
				this._isTouchMoving = false;
				this._rotateCarSpeed = touch.deltaPosition.x * this.manualRotateSensitiviey * Screen.width / 480f;
				this.inputMode = InputMode.Normal;
			}
			else if (this.inputMode == InputMode.EnlargeCar)
			{
				this.inputMode = InputMode.Normal;
				this.secondTouchID = -1;
			}
			else if (this.inputMode == InputMode.Normal)
			{
				if (!(this.pvc.dialogManager.isShowingDialog() || Popup3DManager.IsShowingPopup()))
				{
					// A lift counts as a double tap when it comes less than 0.3 s after the
					// recorded end time. Otherwise that end time is recorded, so the next quick
					// lift can complete the pair. Tutorial mode ignores double taps.
					if (Time.time - this.firstTouchPreviousEndTime < CreateCarViewController.doubleTapTimeThreshold)
					{
						if (!this._isInTutorialMaskMode)
						{
							switch (this.displayMode)
							{
							case DisplayMode.CarItem:
								this.carItemOnDoubleTap(touch);
								break;
							case DisplayMode.ColorAndTexture:
								this.cntOnDoubleTap(touch);
								break;
							case DisplayMode.FullScreen:
								this.setPrevioudDisplayMode();
								break;
							}
						}
					}
					else
					{
						this.firstTouchPreviousEndTime = Time.time;
					}
				}
			}
			this.firstTouchID = -1;
		}
		else if (touch.fingerId == this.secondTouchID)
		{
			// When the second finger lifts during a pinch, both IDs are cleared. The finger still
			// down then matches neither ID and its moves are ignored until a new touch begins.
			if (this.inputMode == InputMode.EnlargeCar)
			{
				this.inputMode = InputMode.Normal;
				this.firstTouchID = -1;
			}
			this.secondTouchID = -1;
		}
	}

	private void initEditCar()
	{
		this.carItemScrollBarController = this.itemScrollBar.gameObject.AddComponent<ScrollBar>();
		this.cntScrollBarController = this.colorScrollBar.gameObject.AddComponent<ScrollBar>();
		this.usingSlot = CreateCarViewController.mainClass.currentSlot;
		this.currentCar = CreateCarViewController.mainClass.getCurrentCar();
		CreateCarViewController.isCreatingCar = false;
		// An empty slot gets a new default car with body 0 and wheel 0, because those two parts
		// can't be removed.
		if (this.currentCar == null)
		{
			CreateCarViewController.isCreatingCar = true;
			this.currentCar = CarFactory.createNormalCar(0);
			this.setCurrentCarItem(CarPartType.Body, 0, 0);
			this.setCurrentCarItem(CarPartType.Wheel, 0, 0);
		}
		// For every part that has an item, the saved colour and texture are recorded as the
		// previous choice, but only when they are purchased.
		for (int i = 0; i < this.currentCar.itemIndexes.Length; i++)
		{
			CarPartType carPartType = (CarPartType)i;
			int itemIndex = this.currentCar.itemIndexes[i];
			if (itemIndex != -1)
			{
				int colorIndex = this.currentCar.itemColorIndexes[i];
				int textureIndex = this.currentCar.itemTextures[i];
				this.updatePreviousData(carPartType, itemIndex, colorIndex, textureIndex);
			}
		}
		// The root bone is made kinematic and the car is parented to the stage, so the stage's
		// rotation turns the car and physics doesn't move it.
		this.currentCar.bones[0].rigidbody.isKinematic = true;
		this.currentCar.transform.parent = this.stage.transform;
		this.currentCar.transform.localRotation = Quaternion.identity;
		this.generatePageIcon();
		this.selectPage(0);
	}

	private void setCurrentCarBodyTransparent(bool isTransparent)
	{
		// Only the first object of the body part is affected. Disabling its child renderers hides
		// the body without removing it.
		GameObject bodyObject = (GameObject)this.currentCar.partObjectArray[(int)CarPartType.Body][0];
		foreach (Renderer renderer in bodyObject.GetComponentsInChildren<Renderer>())
		{
			renderer.enabled = !isTransparent;
		}
	}

	private void endEditCar()
	{
	}

	/// <summary>
	/// Pages and part types share the same numbers, so page i edits CarPartType i.
	/// </summary>
	private int getPageIndex(CarPartType cpt)
	{
		return (int)cpt;
	}

	private CarPartType getCarPartType(int pageIndex)
	{
		return (CarPartType)pageIndex;
	}

	private void generatePageIcon()
	{
		// The bar width in GUI units is the aspect ratio times 10. At 960x640 that is 15, so eight
		// buttons are 1.875 apart, and the first sits at 0.9375 - 7.5 = -6.5625, which centres the
		// row.
		float guiWidth = (float)Screen.width / Screen.height * CreateCarViewController.gui3DScreenHeight;
		float buttonSpacing = guiWidth / CreateCarViewController.numOfPage;
		float buttonX = 0.5f * buttonSpacing;
		for (int i = 0; i < CreateCarViewController.numOfPage; i++)
		{
			this.menuButtons[i] = (GameObject)Object.Instantiate(Resources.Load("prefab/Icon/CarItemPageButton"));
			CarItemPageButton pageButton = this.menuButtons[i].GetComponent<CarItemPageButton>();
			pageButton.disableTypeIcon(i);
			this.menuButtons[i].transform.parent = this.menuItemBar;
			this.menuButtons[i].transform.localPosition = new Vector3(buttonX - guiWidth * 0.5f, 0f, 0f);
			buttonX += buttonSpacing;
		}
	}

	private void selectPage(int pageIndex)
	{
		// Selecting the page that is already open does nothing, so its buttons and transaction are
		// not rebuilt.
		if (this.currentPage == pageIndex)
		{
			return;
		}
		if (this.currentPage >= 0)
		{
			CarItemPageButton previousPageButton = this.menuButtons[this.currentPage].GetComponent<CarItemPageButton>();
			previousPageButton.disableTypeIcon(this.currentPage);
		}
		CarItemPageButton pageButton = this.menuButtons[pageIndex].GetComponent<CarItemPageButton>();
		pageButton.enableTypeIcon(pageIndex);
		this.clickingUI = false;
		// Buttons from the previous page are destroyed before the new page builds its own.
		if (this.itemButtons != null)
		{
			foreach (CarItemButton carItemButton in this.itemButtons)
			{
				Object.Destroy(carItemButton.gameObject);
			}
		}
		if (this.currentPage >= 0 && this.currentPage < CreateCarViewController.numOfPage)
		{
			// Leaving a page reverts any unowned item, colour or texture on it, so a previewed
			// purchase doesn't stay on the car.
			this.deselectItemPage();
		}
		// The pending purchase is cleared on every page change, so the price shown always belongs
		// to the page that is open.
		this.pvc.transaction.clearPurchase();
		this.currentPage = pageIndex;
		this.currentCarPartType = this.getCarPartType(this.currentPage);
		if (pageIndex < CreateCarViewController.numOfPage)
		{
			this.selectItemPage();
		}
	}

	private void resetItemPageScrollBar(int itemCount)
	{
		float length = 15f;
		float left = 0f;
		float frameWidth = 0.625f;
		// Screens 1024 or more wide show five items per page with a wider frame. Because the count
		// is a static field, the change lasts for the rest of the run.
		if (Screen.width >= 1024)
		{
			CreateCarViewController.itemScrollBarItemCountPerPage = 5;
			left = 1f;
			frameWidth = 2.2f;
		}
		this.carItemScrollBarController.setup(left, length, CreateCarViewController.scrollBarSensitivity, CreateCarViewController.itemScrollBarItemCountPerPage, itemCount, true, true);
		this.carItemScrollBarController.additionalFrameWidth(frameWidth);
	}

	private void restoreIfItemUnpurchased()
	{
		// An empty part has nothing to restore.
		if (this.currentItemIndex == -1)
		{
			return;
		}
		if (!CreateCarViewController.mainClass.isItemPurchased(this.currentCarPartType, this.currentItemIndex))
		{
			// restoringItemIndex is -1 when no owned item was captured, so the unowned preview is
			// removed and the part is left empty.
			if (this.restoringItemIndex == -1)
			{
				this.currentCar.removeItem(this.currentCarPartType);
			}
			else
			{
				Debug.Log(string.Concat(new object[]
				{
					"restore item:",
					this.currentCarPartType,
					" ",
					this.restoringItemIndex,
					" ",
					this.restoringPlaceIndex
				}));
				this.currentCar.setItem(this.currentCarPartType, this.restoringItemIndex, this.restoringPlaceIndex);
				this.currentCar.setItemColor(this.currentCarPartType, this.restoringColorIndex);
				this.currentCar.setItemTexture(this.currentCarPartType, this.restoringTextureIndex);
			}
		}
		else if (this.currentItemIndex != -1 && CarObject.canSetColorAndTexture(this.currentCarPartType))
		{
			int colorIndex = this.currentCar.itemColorIndexes[(int)this.currentCarPartType];
			if (!CreateCarViewController.mainClass.isColorPurchased(this.currentCarPartType, this.currentItemIndex, colorIndex))
			{
				Debug.Log(string.Concat(new object[]
				{
					"restore color:",
					this.currentCarPartType,
					" ",
					this.restoringItemIndex,
					" ",
					colorIndex
				}));
				this.currentCar.setItemColor(this.currentCarPartType, this.restoringColorIndex);
			}
			int textureIndex = this.currentCar.itemTextures[(int)this.currentCarPartType];
			if (textureIndex != -1 && !CreateCarViewController.mainClass.isTexturePurchased(this.currentCarPartType, this.currentItemIndex, textureIndex))
			{
				Debug.Log(string.Concat(new object[]
				{
					"restore texture:",
					this.currentCarPartType,
					" ",
					this.restoringItemIndex,
					" ",
					textureIndex
				}));
				this.currentCar.setItemTexture(this.currentCarPartType, this.restoringTextureIndex);
			}
		}
	}

	private void updateRestoringData()
	{
		// When the part is empty, the snapshot becomes "no item", so a later restore removes any
		// unowned preview.
		if (this.currentItemIndex == -1)
		{
			this.restoringItemIndex = -1;
			return;
		}
		// The snapshot moves forward only for an owned item. Colour and texture are updated only
		// when they are owned, or when the texture is -1, so earlier owned values are kept
		// otherwise.
		if (CreateCarViewController.mainClass.isItemPurchased(this.currentCarPartType, this.currentItemIndex))
		{
			this.restoringItemIndex = this.currentCar.itemIndexes[(int)this.currentCarPartType];
			this.restoringPlaceIndex = this.currentCar.itemPlaceIndexes[(int)this.currentCarPartType];
			int colorIndex = this.currentCar.itemColorIndexes[(int)this.currentCarPartType];
			if (CreateCarViewController.mainClass.isColorPurchased(this.currentCarPartType, this.currentItemIndex, colorIndex))
			{
				this.restoringColorIndex = colorIndex;
			}
			int textureIndex = this.currentCar.itemTextures[(int)this.currentCarPartType];
			if (textureIndex == -1 || CreateCarViewController.mainClass.isTexturePurchased(this.currentCarPartType, this.currentItemIndex, textureIndex))
			{
				this.restoringTextureIndex = this.currentCar.itemTextures[(int)this.currentCarPartType];
			}
		}
	}

	private void deselectItemPage()
	{
		// The delete button is made separately from itemButtons, so it is destroyed here. Body and
		// Wheel pages have no delete button, and for them this field is null.
		if (this.deleteButton != null)
		{
			Object.Destroy(this.deleteButton.gameObject);
		}
		this.restoreIfItemUnpurchased();
		this.paintButton.SetActiveRecursively(false);
	}

	private void selectItemPage()
	{
		int itemCount = AssignItem.sharedInstance.getItemCount(this.currentCarPartType);
		// Every part except Body and Wheel gets one extra scroll slot for the delete button.
		if (this.currentCarPartType != CarPartType.Body && this.currentCarPartType != CarPartType.Wheel)
		{
			itemCount++;
		}
		this.resetItemPageScrollBar(itemCount);
		this.createItemIcon();
		// -2 stands for "nothing selected yet", so the next call always runs as a fresh selection
		// and doesn't try to dim an old button.
		this.currentItemIndex = -2;
		this.currentItemPlaceIndex = this.currentCar.itemPlaceIndexes[(int)this.currentCarPartType];
		int itemIndex = this.currentCar.itemIndexes[(int)this.currentCarPartType];
		// A negative item index means the part is empty. deleteCarItem then selects the delete
		// button, and for Body and Wheel, which have no delete button, it does nothing.
		if (itemIndex < 0)
		{
			this.deleteCarItem();
		}
		else
		{
			this.selectCarItem(itemIndex);
		}
		this.updateItemPage();
		if (this._isInTutorialMaskMode)
		{
			switch (this.currentCarPartType)
			{
			case CarPartType.Body:
				if (CreateCarViewController.CurrentTutorialMaskState == TutorialMaskState.BodyGroup)
				{
					CreateCarViewController.OnTutorialMaskStateEnd();
				}
				break;
			case CarPartType.Wheel:
				if (CreateCarViewController.CurrentTutorialMaskState == TutorialMaskState.WheelGroup)
				{
					CreateCarViewController.OnTutorialMaskStateEnd();
				}
				break;
			case CarPartType.Pipe_Item_:
				if (CreateCarViewController.CurrentTutorialMaskState == TutorialMaskState.PipeGroup)
				{
					CreateCarViewController.OnTutorialMaskStateEnd();
				}
				break;
			}
		}
	}

	private void updateCNTPage()
	{
		if (this.displayMode == DisplayMode.ColorAndTexture)
		{
			switch (this.cntPageType)
			{
			case CNTPageType.ColorPage:
				if (this.currentColor != -1)
				{
					// Once a purchase finishes, the price tag is taken off the selected colour or
					// texture if it is now owned. Texture buttons are shifted by one because
					// button 0 is "no texture".
					ColorIconType colorIcon = this.cntMenuButtons[this.currentColor].GetComponent<ColorIconType>();
					if (CreateCarViewController.mainClass.isColorPurchased(this.currentCarPartType, this.currentItemIndex, this.currentColor))
					{
						colorIcon.disablePrice();
					}
				}
				break;
			case CNTPageType.TexturePage:
				if (this.currentTexture != -1)
				{
					ColorIconType textureIcon = this.cntMenuButtons[this.currentTexture + 1].GetComponent<ColorIconType>();
					if (CreateCarViewController.mainClass.isTexturePurchased(this.currentCarPartType, this.currentItemIndex, this.currentTexture))
					{
						textureIcon.disablePrice();
					}
				}
				break;
			}
		}
	}

	private void updateItemPage()
	{
		// The paint button shows only for parts that can take colour and texture and only while an
		// item is equipped.
		if (CarObject.canSetColorAndTexture(this.currentCarPartType) && this.currentItemIndex != -1)
		{
			this.paintButton.SetActiveRecursively(true);
		}
		else
		{
			this.paintButton.SetActiveRecursively(false);
		}
	}

	private void createItemIcon()
	{
		int itemCount = AssignItem.sharedInstance.getItemCount(this.currentCarPartType);
		// A temporary transaction is used only to ask whether each unowned item can be bought with
		// coins or CP. The shared pvc.transaction is left alone.
		InGameTransaction inGameTransaction = new InGameTransaction();
		this.itemButtons = new CarItemButton[itemCount];
		int listIndex = 0;
		// Index -1 stands for the delete button, which is created only for parts other than Body
		// and Wheel. listIndex counts only the buttons actually made, so scroll slots have no
		// gaps.
		for (int i = -1; i < itemCount; i++)
		{
			if (i == -1)
			{
				if (this.currentCarPartType == CarPartType.Body || this.currentCarPartType == CarPartType.Wheel)
				{
					this.deleteButton = null;
					continue;
				}
			}
			GameObject buttonObject = (GameObject)Object.Instantiate(Resources.Load("prefab/Icon/CarItemButton"));
			CarItemButton itemButton = buttonObject.GetComponent<CarItemButton>();
			if (i == -1)
			{
				itemButton.icon.tag = "delete";
				itemButton.setIcon(this.emptyItem);
				itemButton.levelUnlock();
				itemButton.disablePrice();
			}
			else
			{
				SDItem sDItem = AssignItem.sharedInstance.getSDItem(this.currentCarPartType, i);
				Texture2D icon = (Texture2D)Resources.Load(sDItem.uiItemPath);
				itemButton.setIcon(icon);
				if (!CreateCarViewController.mainClass.isItemPurchased(this.currentCarPartType, i))
				{
					inGameTransaction.setCarItem(this.currentCarPartType, i);
					itemButton.enablePrice();
					itemButton.cpText.text = sDItem.carPoint.ToString();
					itemButton.coinText.text = sDItem.coins.ToString();
					if (!inGameTransaction.canBePurchasedWithCoin())
					{
						itemButton.disableCoinIcon();
					}
					if (!inGameTransaction.canBePurchasedWithCP())
					{
						itemButton.disableCPIcon();
					}
				}
				else
				{
					itemButton.disablePrice();
				}
			}
			// Each button has five place-number slots. Slots at or beyond the template's place
			// count for this part are hidden, and the delete button uses a count of 0, which hides
			// all five.
			int slotCount = 5;
			int placeCount = 0;
			if (i != -1)
			{
				placeCount = this.currentCar.carTemplate.itemPlaceCounts[this.currentCarPartType];
			}
			for (int j = placeCount; j < slotCount; j++)
			{
				itemButton.partsSlot[j].gameObject.active = false;
			}
			this.carItemScrollBarController.insertItemAt(buttonObject, listIndex);
			listIndex++;
			if (i == -1)
			{
				this.deleteButton = itemButton;
			}
			else
			{
				this.itemButtons[i] = itemButton;
			}
		}
		this.updateItemIcon();
	}

	private void updateItemIcon()
	{
		// Items above the player's level stay visible but their buttons are disabled. levelUnlock
		// is called only for items the player's level reaches.
		int playerLevel = CreateCarViewController.mainClass.currentSaveData.playerLevel;
		for (int i = 0; i < this.itemButtons.Length; i++)
		{
			CarItemButton carItemButton = this.itemButtons[i];
			SDItem sDItem = AssignItem.sharedInstance.getSDItem(this.currentCarPartType, i);
			if (playerLevel >= sDItem.levelRequired)
			{
				carItemButton.levelUnlock();
				UIButton.enableButton(carItemButton.icon.gameObject);
			}
			else
			{
				UIButton.disableButton(carItemButton.icon.gameObject);
			}
		}
	}

	private void deselectCarItem()
	{
		// Below -1 (the -2 placeholder) there is no highlighted button to dim.
		if (this.currentItemIndex < -1)
		{
			return;
		}
		if (this.currentItemIndex == -1)
		{
			this.deleteButton.disabledIcon();
		}
		else
		{
			CarItemButton carItemButton = this.itemButtons[this.currentItemIndex];
			int placeIndex = this.currentCar.getItemPlaceIndexes(this.currentCarPartType);
			carItemButton.disabledNum(placeIndex);
			carItemButton.disabledIcon();
		}
	}

	private void selectCarItem(int itemIndex)
	{
		this.deselectCarItem();
		// Tapping the item that is already equipped moves it to its next attachment place and does
		// not reselect it.
		if (this.currentItemIndex == itemIndex)
		{
			this.currentCar.setNextPlaceIndex(this.currentCarPartType);
			this.currentItemPlaceIndex = this.currentCar.itemPlaceIndexes[(int)this.currentCarPartType];
		}
		else
		{
			int playerLevel = CreateCarViewController.mainClass.currentSaveData.playerLevel;
			SDItem sDItem = AssignItem.sharedInstance.getSDItem(this.currentCarPartType, itemIndex);
			// An item above the player's level is not equipped. A message dialog names the level
			// it needs, and the highlight then goes back to the item that was selected before.
			if (playerLevel >= sDItem.levelRequired)
			{
				this.currentItemIndex = itemIndex;
				this.setCurrentCarItem(this.currentCarPartType, itemIndex, this.currentItemPlaceIndex);
				// The shared transaction follows the previewed item together with its current
				// colour and texture, so showPrice can total what the preview would cost.
				this.pvc.transaction.setCarItem(this.currentCarPartType, itemIndex);
				if (CarObject.canSetColorAndTexture(this.currentCarPartType))
				{
					int colorIndex = this.currentCar.itemColorIndexes[(int)this.currentCarPartType];
					int textureIndex = this.currentCar.itemTextures[(int)this.currentCarPartType];
					this.pvc.transaction.setItemColor(colorIndex);
					this.pvc.transaction.setItemTexture(textureIndex);
				}
				this.updateCarInfo();
				this.updateItemInfo();
			}
			else
			{
				this.pvc.messageDialogTitle.text = "Cannot buy this item";
				this.pvc.messageDialogLabel.text = "This item requires\nlevel " + sDItem.levelRequired + " to unlock";
				this.pvc.showDialog(this.pvc.messageDialog);
			}
		}
		// Index -1 maps to the delete button, and any other index maps to that item's button,
		// which is lit along with its place number.
		CarItemButton carItemButton = (this.currentItemIndex == -1) ? this.deleteButton : this.itemButtons[this.currentItemIndex];
		carItemButton.enabledIcon();
		carItemButton.enabledNum(this.currentItemPlaceIndex);
		if (this._isInTutorialMaskMode && CreateCarViewController.CurrentTutorialMaskState == TutorialMaskState.Body)
		{
			this.setCurrentCarBodyTransparent(false);
		}
		// This runs on every selection, whatever the tutorial state.
		CreateCarViewController.OnTutorialMaskStateEnd();
		this.updateItemPage();
	}

	private void setCurrentCarItem(CarPartType cpt, int itemIndex, int itemPlaceIndex)
	{
		// After the item is placed, the last owned colour and texture remembered for that exact
		// item are put back on, so switching items keeps each item's own paint.
		this.currentCar.setItem(cpt, itemIndex, itemPlaceIndex);
		if (itemIndex != -1 && CarObject.canSetColorAndTexture(cpt))
		{
			int previousColor = CreateCarViewController.mainClass.getPreviousColor(cpt, itemIndex);
			Debug.Log("set Previous Color:" + cpt + " " + itemIndex + " " + previousColor);
			this.currentCar.setItemColor(cpt, previousColor);
			int previousTexture = CreateCarViewController.mainClass.getPreviousTexture(cpt, itemIndex);
			this.currentCar.setItemTexture(cpt, previousTexture);
		}
	}

	private void deleteCarItem()
	{
		// Does nothing if the part is already empty or is Body or Wheel, because those parts must
		// always carry an item.
		if (this.currentItemIndex == -1 || this.currentCarPartType == CarPartType.Body || this.currentCarPartType == CarPartType.Wheel)
		{
			return;
		}
		this.deselectCarItem();
		this.currentItemIndex = -1;
		this.currentCar.removeItem(this.currentCarPartType);
		this.pvc.transaction.clearPurchase();
		this.deleteButton.enabledIcon();
		this.updateCarInfo();
		this.updateItemInfo();
		this.showPrice(this.pvc.transaction);
	}

	private void carItemGUI3DButtonPressEnd(GameObject button)
	{
		// Presses come from a child collider, and its parent holds either a CarItemButton or a
		// page button. Both lists are searched, and page buttons are checked first.
		GameObject buttonParent = button.transform.parent.gameObject;
		CarItemButton itemButton = buttonParent.GetComponent<CarItemButton>();
		int itemIndex = -1;
		for (int j = 0; j < this.itemButtons.Length; j++)
		{
			if (itemButton == this.itemButtons[j])
			{
				itemIndex = j;
				break;
			}
		}
		int pageIndex = -1;
		for (int k = 0; k < this.menuButtons.Length; k++)
		{
			if (this.menuButtons[k] == buttonParent)
			{
				pageIndex = k;
				break;
			}
		}
		if (pageIndex != -1)
		{
			this.selectPage(pageIndex);
			return;
		}
		if (itemIndex != -1)
		{
			// A release while the item bar is still moving more than 0.5 is treated as the end of
			// a scroll, not a tap.
			if (Mathf.Abs(this.carItemScrollBarController.movingDistant) > CreateCarViewController.scrollSpeedTheoshold)
			{
				return;
			}
			if (this.currentPage < CreateCarViewController.numOfPage)
			{
				this.selectCarItem(itemIndex);
			}
		}
		else if (itemButton == this.deleteButton)
		{
			this.deleteCarItem();
		}
	}

	private void carItemOnTouchDrag(UITouch touch)
	{
		// Which drag mode starts depends on where the finger is. Over the car area it rotates the
		// car, and over the scroll background it scrolls the item bar, which tutorial mode blocks.
		if (UIKit.CheckPointInsideButton(touch.position, this.rotateCar))
		{
			this.inputMode = InputMode.RotateCar;
		}
		else if (UIKit.CheckPointInsideButton(touch.position, this.scrollBarBk) && !this._isInTutorialMaskMode)
		{
			this.inputMode = InputMode.DragCarItemMenu;
		}
	}

	private void carItemOnDoubleTap(UITouch touch)
	{
		// Only a double tap over the car area opens full screen.
		if (UIKit.CheckPointInsideButton(touch.position, this.rotateCar))
		{
			this.setDisplayMode(DisplayMode.FullScreen);
		}
	}

	private void initCNT()
	{
		this.paintTex = (Texture2D)Resources.Load("texture/MenuIcon/ui_color_paint");
	}

	private void deselectCNTPage()
	{
		if (this.cntMenuButtons != null)
		{
			foreach (GameObject cntMenuButton in this.cntMenuButtons)
			{
				Object.Destroy(cntMenuButton);
			}
			// After the buttons are destroyed, a garbage collection is forced.
			GC.Collect();
		}
	}

	private void changeToPage(CNTPageType type)
	{
		// Repeated presses on the open tab don't rebuild its buttons.
		if (this.cntPageType == type)
		{
			return;
		}
		this.selectPage(type);
	}

	private void selectPage(CNTPageType type)
	{
		this.deselectCNTPage();
		this.cntPageType = type;
		// A temporary transaction for the current item is used to price each colour or texture
		// button. The shared pvc.transaction is not touched.
		InGameTransaction inGameTransaction = new InGameTransaction();
		inGameTransaction.setCarItem(this.currentCarPartType, this.currentItemIndex);
		int coinPrice = 0;
		int cpPrice = 0;
		switch (type)
		{
		case CNTPageType.ColorPage:
			this.cntScrollBarController.setup(1.2f, CreateCarViewController.gui3DScreenHeight - 1.8f - 0.56f, CreateCarViewController.scrollBarSensitivity_vertical, CreateCarViewController.cntScrollItemCountPerPage, MainClass.colors.Length, false, false);
			this.createCNTPageIcons(MainClass.colors.Length, "prefab/icon/ColorMenuButton");
			// Each colour button gets its material colour from MainClass.colors[i]. A currency
			// whose price for that colour is not positive has its icon turned off.
			for (int i = 0; i < this.cntMenuButtons.Length; i++)
			{
				Material material = this.cntMenuButtons[i].transform.Find("btn").renderer.material;
				material.color = MainClass.colors[i];
				ColorIconType colorIcon = this.cntMenuButtons[i].GetComponent<ColorIconType>();
				inGameTransaction.setItemColor(i);
				if (inGameTransaction.getCoinPrice(ProcductComponentType.ItemColor) > 0)
				{
					coinPrice = inGameTransaction.getCoinPrice(ProcductComponentType.ItemColor);
				}
				else
				{
					colorIcon.disableCoin();
				}
				if (inGameTransaction.getCPPrice(ProcductComponentType.ItemColor) > 0)
				{
					cpPrice = inGameTransaction.getCPPrice(ProcductComponentType.ItemColor);
				}
				else
				{
					colorIcon.disableCP();
				}
				colorIcon.updateCoinPrice(coinPrice);
				colorIcon.updateCPPrice(cpPrice);
			}
			break;
		case CNTPageType.TexturePage:
		{
			SDItem sDItem = CreateCarViewController.mainClass.getSDItem(this.currentCarPartType, this.currentItemIndex);
			int count = sDItem.textures.Count;
			this.cntScrollBarController.setup(0.56f, CreateCarViewController.gui3DScreenHeight - 0.93f - 0.56f, CreateCarViewController.scrollBarSensitivity_vertical, CreateCarViewController.cntScrollItemCountPerPage, count, false, false);
			this.createCNTPageIcons(count + 1, "prefab/icon/StickerMenuButton");
			// Button 0 is "no texture" and shows the empty icon with no price. Button j shows
			// texture j - 1, so button 3 shows texture 2.
			Material textureMaterial = this.cntMenuButtons[0].transform.Find("btn").renderer.material;
			textureMaterial.SetTexture("_MainTex", this.emptyItem);
			ColorIconType textureIcon = this.cntMenuButtons[0].GetComponent<ColorIconType>();
			textureIcon.disablePrice();
			for (int j = 1; j < this.cntMenuButtons.Length; j++)
			{
				textureMaterial = this.cntMenuButtons[j].transform.Find("btn").renderer.material;
				textureMaterial.SetTexture("_MainTex", (Texture2D)Resources.Load(sDItem.textures[j - 1].uiFilePath));
				textureIcon = this.cntMenuButtons[j].GetComponent<ColorIconType>();
				if (j == 0)
				{
					textureIcon.disablePrice();
				}
				else
				{
					inGameTransaction.setItemTexture(j - 1);
					if (inGameTransaction.getCoinPrice(ProcductComponentType.ItemTexture) > 0)
					{
						coinPrice = inGameTransaction.getCoinPrice(ProcductComponentType.ItemTexture);
					}
					else
					{
						textureIcon.disableCoin();
					}
					if (inGameTransaction.getCPPrice(ProcductComponentType.ItemTexture) > 0)
					{
						cpPrice = inGameTransaction.getCPPrice(ProcductComponentType.ItemTexture);
					}
					else
					{
						textureIcon.disableCP();
					}
				}
				textureIcon.updateCoinPrice(coinPrice);
				textureIcon.updateCPPrice(cpPrice);
			}
			break;
		}
		}
		this.updateCarInfo();
	}

	private void createCNTPageIcons(int itemCount, string prefabName)
	{
		// The previous array is replaced, so deselectCNTPage must destroy the old buttons first.
		this.cntMenuButtons = new GameObject[itemCount];
		for (int i = 0; i < itemCount; i++)
		{
			GameObject cntMenuButton = (GameObject)Object.Instantiate(Resources.Load(prefabName));
			this.cntMenuButtons[i] = cntMenuButton;
			this.cntScrollBarController.insertItemAt(cntMenuButton, i);
		}
	}

	private void cntOnTouchDrag(UITouch touch)
	{
		if (this.posFrom2DTo3D(touch.position).x > 1f - CreateCarViewController.cntMenuBarWidth)
		{
			this.inputMode = InputMode.DragColorMenu;
		}
		else
		{
			this.inputMode = InputMode.RotateCar;
		}
	}

	private void cntOnDoubleTap(UITouch touch)
	{
		if (this.posFrom2DTo3D(touch.position).x < CreateCarViewController.cntCarModeWidth)
		{
			this.setDisplayMode(DisplayMode.FullScreen);
		}
	}

	private void cntGUI3DButtonPressEnd(GameObject button)
	{
		if (button == this.colorTabButton)
		{
			this.changeToPage(CNTPageType.ColorPage);
			return;
		}
		if (button == this.textureTabButton && !this._isInTutorialMaskMode)
		{
			this.changeToPage(CNTPageType.TexturePage);
			return;
		}
		// Taps count only while the paint bar is nearly still, so releasing a scroll does not pick
		// a colour.
		if (Mathf.Abs(this.cntScrollBarController.movingDistant) < CreateCarViewController.scrollSpeedTheoshold)
		{
			GameObject buttonParent = button.transform.parent.gameObject;
			// The pressed collider's parent is looked up among the paint buttons. IndexOf returns
			// -1 for any other button, and the index checks below then skip it.
			int buttonIndex = Array.IndexOf<GameObject>(this.cntMenuButtons, buttonParent);
			switch (this.cntPageType)
			{
			case CNTPageType.ColorPage:
				if (buttonIndex >= 0)
				{
					this.currentColor = buttonIndex;
					this.currentCar.setItemColor(this.currentCarPartType, buttonIndex);
					this.pvc.transaction.setItemColor(buttonIndex);
					// The new colour is applied and priced at once. updatePreviousData remembers
					// it only if it is owned.
					this.updatePreviousData(this.currentCarPartType, this.currentItemIndex, this.currentColor, this.currentCar.itemTextures[(int)this.currentCarPartType]);
					if (this._isInTutorialMaskMode && CreateCarViewController.CurrentTutorialMaskState == TutorialMaskState.Color && buttonIndex > 0)
					{
						CreateCarViewController.OnTutorialMaskStateEnd();
					}
				}
				break;
			case CNTPageType.TexturePage:
				if (buttonIndex >= 0)
				{
					// The button index is shifted down by one, so button 0 gives texture -1 (none)
					// and button 1 gives texture 0.
					this.currentTexture = buttonIndex - 1;
					this.currentCar.setItemTexture(this.currentCarPartType, this.currentTexture);
					this.pvc.transaction.setItemTexture(this.currentTexture);
					this.updatePreviousData(this.currentCarPartType, this.currentItemIndex, this.restoringColorIndex, this.currentTexture);
				}
				break;
			}
		}
	}

	private void updatePreviousData(CarPartType cpt, int itemIndex, int colorIndex, int textureIndex)
	{
		// Only owned choices are stored as the item's previous colour or texture.
		// setCurrentCarItem reads them back when the item is equipped again.
		if (CreateCarViewController.mainClass.isColorPurchased(cpt, itemIndex, colorIndex))
		{
			CreateCarViewController.mainClass.setPreviousColor(cpt, itemIndex, colorIndex);
		}
		if (CreateCarViewController.mainClass.isTexturePurchased(cpt, itemIndex, textureIndex))
		{
			CreateCarViewController.mainClass.setPreviousTexture(cpt, itemIndex, textureIndex);
		}
	}

	private void endUI()
	{
		CreateCarViewController.mainClass.showProfileBarDetail(0f);
	}

	private void lockIcon()
	{
		// Full screen turns off the buy and add-CP buttons and mutes the scroll-bar buttons.
		// Resetting the scale ends the bounce at the normal size.
		this.buyButton.transform.localScale = this._buyButtonOrgScale;
		GUI3D_Button[] buttons = this.itemScrollBar.GetComponentsInChildren<GUI3D_Button>();
		foreach (GUI3D_Button button in buttons)
		{
			button.useSoundEffect = false;
		}
		buttons = this.colorScrollBar.GetComponentsInChildren<GUI3D_Button>();
		foreach (GUI3D_Button button in buttons)
		{
			button.useSoundEffect = false;
		}
		this.buyButton.GetComponent<GUI3DButton>().isEnabled = false;
		this.addCPButton.GetComponent<GUI3DButton>().isEnabled = false;
	}

	private void unlockIcon()
	{
		this.buyButton.transform.localScale = this._buyButtonOrgScale;
		GUI3D_Button[] buttons = this.itemScrollBar.GetComponentsInChildren<GUI3D_Button>();
		foreach (GUI3D_Button button in buttons)
		{
			button.useSoundEffect = true;
		}
		buttons = this.colorScrollBar.GetComponentsInChildren<GUI3D_Button>();
		foreach (GUI3D_Button button in buttons)
		{
			button.useSoundEffect = true;
		}
		// Level locks are checked again, the buttons come back on, and the buy button starts
		// bouncing again.
		this.updateItemIcon();
		this.buyButton.GetComponent<GUI3DButton>().isEnabled = true;
		this.enableButtonBounce(this.buyButton, this._buyButtonOrgScale);
		this.addCPButton.GetComponent<GUI3DButton>().isEnabled = true;
	}

	private void initButton()
	{
		this._buyButtonOrgScale = this.buyButton.transform.localScale;
		this.enableButtonBounce(this.buyButton, this._buyButtonOrgScale);
	}

	private void enableButtonBounce(GameObject BounceObject, Vector3 orgScale)
	{
		// The button scales in a ping-pong loop between its normal size and 1.2 times that size
		// over 0.5 s. For example, a scale of (1,1,1) moves to (1.2,1.2,1.2) and back, and it
		// ignores the time scale.
		Vector3 bounceScale = new Vector3(this.buttonBounceScale, this.buttonBounceScale, this.buttonBounceScale);
		Hashtable args = iTween.Hash(new object[]
		{
			"x",
			orgScale.x * bounceScale.x,
			"y",
			orgScale.y * bounceScale.y,
			"z",
			orgScale.z * bounceScale.z,
			"time",
			this.bounceTime,
			"looptype",
			iTween.LoopType.pingPong,
			"ignoretimescale",
			true
		});
		iTween.ScaleTo(BounceObject, args);
	}

	private void setPanelToSecondPos(PanelType pt, bool isSecond)
	{
		// Stored positions are multiplied by 1.5 over the aspect ratio. At 3:2 nothing changes,
		// and at 16:9 they shrink to about 0.844 of the stored value.
		iTween.MoveTo(this.panels[(int)pt].gameObject, iTween.Hash(new object[]
		{
			"position",
			(!isSecond) ? (this.panelFirstPoss[(int)pt] * 1.5f / ((float)Screen.width / Screen.height)) : (this.panelSecondPoss[(int)pt] * 1.5f / ((float)Screen.width / Screen.height)),
			"islocal",
			true,
			"time",
			this.changeDMAnimationDuration
		}));
	}

	private void setPanelToSecondsPosRelatively(PanelType pt, bool isSecond)
	{
		// The stored position is used as it is, without the aspect scaling.
		iTween.MoveTo(this.panels[(int)pt].gameObject, iTween.Hash(new object[]
		{
			"position",
			(!isSecond) ? this.panelFirstPoss[(int)pt] : this.panelSecondPoss[(int)pt],
			"islocal",
			true,
			"time",
			this.changeDMAnimationDuration
		}));
	}

	private void setPanelVisible(PanelType pt, bool isVisible)
	{
		this.setPanelVisible(this.panels[(int)pt].gameObject, isVisible);
	}

	private void setPanelVisible(GameObject panel, bool isVisible)
	{
		// Fades the panel's alpha to 0 or 1 over half the layout animation time. The panel is not
		// deactivated.
		iTween.ColorTo(panel, iTween.Hash(new object[]
		{
			"a",
			(!isVisible) ? 0 : 1,
			"time",
			this.changeDMAnimationDuration / 2f
		}));
	}

	public Vector3[] cameraPoss;

	public float scaleTocamDisRadio;

	public Vector3 camFarPos;

	public Vector3 camNearPos;

	public float camDisScale;

	public float changeDMAnimationDuration;

	private void setCameraPos(CameraPosOption cpo)
	{
		// Camera moves are refused during a pinch (ChangeDis). A new move during a move cancels
		// the pending reset and schedules a fresh one.
		if (this.cameraMoveState != CameraMoveState.None && this.cameraMoveState != CameraMoveState.ChangePos)
		{
			return;
		}
		this.cameraMoveState = CameraMoveState.ChangePos;
		base.CancelInvoke("resumeCameraMoveState");
		// The camera moves by the gap between the target and the last chosen position, so moves
		// stay correct in any order. For example, going Left to Full moves by cameraPoss[2] -
		// cameraPoss[1].
		Vector3 moveAmount = this.cameraPoss[(int)cpo] - this.cameraPoss[(int)this.previousCPO];
		this.camOffset = this.cameraPoss[(int)cpo] - this.cameraPoss[0];
		iTween.MoveBy(Camera.mainCamera.gameObject, iTween.Hash(new object[]
		{
			"amount",
			moveAmount,
			"space",
			Space.World,
			"time",
			this.changeDMAnimationDuration
		}));
		base.Invoke("resumeCameraMoveState", this.changeDMAnimationDuration);
		this.previousCPO = cpo;
	}

	private void resumeCameraMoveState()
	{
		this.cameraMoveState = CameraMoveState.None;
	}

	private void updateEnlargeCar()
	{
		// Pinches are ignored while a layout camera move is running.
		if (this.cameraMoveState != CameraMoveState.None)
		{
			return;
		}
		this.cameraMoveState = CameraMoveState.ChangeDis;
		// camDisScale builds up pinch ratios and is not clamped itself. Only the value used is
		// clamped to between 1 and scaleTocamDisRadio and then mapped to 0–1. With a ratio of 3
		// and a scale of 2, zoom is (2 - 1) / (3 - 1) = 0.5, which puts the camera halfway from
		// far to near.
		float pinchRatio = this.touchDistant / this.previousTouchDistant;
		this.camDisScale *= pinchRatio;
		float zoom = (Mathf.Clamp(this.camDisScale, 1f, this.scaleTocamDisRadio) - 1f) / (this.scaleTocamDisRadio - 1f);
		Camera.main.transform.position = Vector3.Lerp(this.camFarPos, this.camNearPos, zoom) + this.camOffset;
		this.cameraMoveState = CameraMoveState.None;
	}

	private void setDisplayMode(DisplayMode dm)
	{
		// The old layout is kept so that a double tap in full screen can go back to it.
		this.previousDisplayMode = this.displayMode;
		this.displayMode = dm;
		switch (this.displayMode)
		{
		case DisplayMode.CarItem:
			this.setPanelToSecondPos(PanelType.LeftPanel, false);
			this.setPanelToSecondsPosRelatively(PanelType.RightPanel, true);
			this.setPanelToSecondPos(PanelType.BottomPanel, false);
			this.setPanelToSecondPos(PanelType.CenterPanel, false);
			this.setPanelToSecondPos(PanelType.FullScreenPanel, true);
			this.setPanelToSecondPos(PanelType.CPPanel, false);
			this.setCameraPos(CameraPosOption.Center);
			break;
		case DisplayMode.ColorAndTexture:
			this.setPanelToSecondPos(PanelType.LeftPanel, true);
			this.setPanelToSecondsPosRelatively(PanelType.RightPanel, false);
			this.setPanelToSecondPos(PanelType.BottomPanel, true);
			this.setPanelToSecondPos(PanelType.CenterPanel, true);
			this.setPanelToSecondPos(PanelType.FullScreenPanel, true);
			this.setPanelToSecondPos(PanelType.CPPanel, true);
			this.setCameraPos(CameraPosOption.Left);
			// Entering paint mode always opens the colour tab.
			this.selectPage(CNTPageType.ColorPage);
			break;
		case DisplayMode.FullScreen:
			this.setPanelVisible(PanelType.LeftPanel, false);
			this.setPanelVisible(PanelType.RightPanel, false);
			this.setPanelVisible(PanelType.BottomPanel, false);
			this.setPanelVisible(PanelType.CenterPanel, false);
			this.setPanelVisible(PanelType.FullScreenPanel, true);
			this.setPanelToSecondPos(PanelType.FullScreenPanel, false);
			this.setPanelVisible(PanelType.CPPanel, false);
			this.setPanelVisible(this.addCPButton, false);
			// Full screen fades every panel except the full-screen one, hides the profile bar
			// detail and locks the buttons.
			CreateCarViewController.mainClass.hideProfileBarDetail(this.changeDMAnimationDuration);
			this.lockIcon();
			this.setCameraPos(CameraPosOption.Full);
			break;
		}
	}

	private void setPrevioudDisplayMode()
	{
		// Fades back in what full screen hid and unlocks the buttons. The camera then goes back to
		// the position of the layout stored before.
		if (this.displayMode == DisplayMode.FullScreen)
		{
			this.setPanelVisible(PanelType.LeftPanel, true);
			this.setPanelVisible(PanelType.RightPanel, true);
			this.setPanelVisible(PanelType.BottomPanel, true);
			this.setPanelVisible(PanelType.CenterPanel, true);
			this.setPanelVisible(PanelType.FullScreenPanel, false);
			this.setPanelToSecondPos(PanelType.FullScreenPanel, true);
			this.setPanelVisible(PanelType.CPPanel, true);
			this.setPanelVisible(this.addCPButton, true);
			CreateCarViewController.mainClass.showProfileBarDetail(this.changeDMAnimationDuration);
			this.unlockIcon();
		}
		switch (this.previousDisplayMode)
		{
		case DisplayMode.CarItem:
			this.setCameraPos(CameraPosOption.Center);
			break;
		case DisplayMode.ColorAndTexture:
			this.setCameraPos(CameraPosOption.Left);
			break;
		}
		this.displayMode = this.previousDisplayMode;
	}

	private void showDialog(GameObject dialog)
	{
		this.inputMode = InputMode.Dialog;
		this.dialogManager.showDialog(dialog);
	}

	private void hideDialog()
	{
		this.dialogManager.hideDialog();
		if (!this.dialogManager.isShowingDialog())
		{
			// Normal mode is set again only after the next fixed update, so for the rest of this
			// frame the input mode stays Dialog.
			base.StartCoroutine(this.delaySetInputMode(InputMode.Normal));
		}
	}

	private void hideAllDialog()
	{
		this.dialogManager.hideAllDialog();
		base.StartCoroutine(this.delaySetInputMode(InputMode.Normal));
	}

	private IEnumerator delaySetInputMode(InputMode inputMode)
	{
		yield return new WaitForFixedUpdate();
		this.inputMode = inputMode;
		yield break;
	}

	private void pauseDialog()
	{
	}

	private void dialogGUI3DButtonPressEnd(GameObject button)
	{
		if (this.backDialog.active)
		{
			// Only the back dialog is handled here. Save stores the car and goes to the Garage,
			// without-save goes straight there, and cancel closes the dialog.
			if (button.gameObject == this.backSaveButton)
			{
				CreateCarViewController.isSaved = true;
				this.save();
				this.loadLevel("Garage");
				if (this._isInTutorialMaskMode && CreateCarViewController.CurrentTutorialMaskState == TutorialMaskState.SaveFactory)
				{
					CreateCarViewController.OnTutorialMaskStateEnd();
				}
			}
			else if (button.gameObject == this.backCancelButton)
			{
				this.hideDialog();
			}
			else if (button.gameObject == this.backWithoutSaveButton)
			{
				this.loadLevel("Garage");
			}
		}
	}

	private void initPurchaseDialog()
	{
		this.pvc = PurchaseViewController.sharedInstance;
		// Registers as the purchase controller's delegate, so its purchase and dialog callbacks
		// come back to this controller.
		this.pvc.controllerDelegate = this;
		this.pvc.init();
	}

	private void purchaseDialogGUI3DButtonPressEnd(GameObject button)
	{
		this.pvc.dialogGUI3DButtonPressEnd(button);
	}

	public void purchaseDialogDidHideAllDialog()
	{
		this.updateCNTPage();
	}

	private void purchaseDialogDidTransactionUpdate()
	{
		this.showPrice(this.pvc.transaction);
	}

	private void purchaseDialogDidPurchaseSuccess()
	{
		this.showPrice(this.pvc.transaction);
		switch (this.displayMode)
		{
		case DisplayMode.CarItem:
			// After a purchase, the price tag comes off the item, colour or texture just bought.
			// The texture button is shifted by one because button 0 is "no texture".
			this.itemButtons[this.currentItemIndex].disablePrice();
			FlurryController.LogEvent("Buy Car Category", "Category Index", this.currentCarPartType.ToString());
			FlurryController.LogEvent("Buy Car Part", "Part Index", this.currentCarPartType + "_" + this.currentItemIndex);
			break;
		case DisplayMode.ColorAndTexture:
			switch (this.cntPageType)
			{
			case CNTPageType.ColorPage:
				this.cntMenuButtons[this.pvc.transaction.colorIndex].GetComponent<ColorIconType>().disablePrice();
				FlurryController.LogEvent("Buy Color (" + this.currentCarPartType + ")", "PartIndex_ColorIndex", this.currentItemIndex + "_" + this.pvc.transaction.colorIndex);
				FlurryController.LogEvent("Buy Color", "Color Index", this.pvc.transaction.colorIndex.ToString());
				break;
			case CNTPageType.TexturePage:
				this.cntMenuButtons[this.pvc.transaction.textureIndex + 1].GetComponent<ColorIconType>().disablePrice();
				FlurryController.LogEvent("Buy Texture (" + this.currentCarPartType + ")", "PartIndex_TextureIndex", this.currentItemIndex + "_" + this.pvc.transaction.textureIndex);
				break;
			}
			// A colour or texture that is now owned is remembered as the item's previous choice.
			this.updatePreviousData(this.currentCarPartType, this.currentItemIndex, this.pvc.transaction.colorIndex, this.pvc.transaction.textureIndex);
			break;
		}
	}

	private void showPrice(InGameTransaction transaction)
	{
		int coinPrice = this.pvc.transaction.totalCoinPrice();
		int cpPrice = this.pvc.transaction.totalCPPrice();
		this.priceLabelCoin.text = string.Empty;
		this.priceLabelCP.text = string.Empty;
		// Each label shows its total only when that total is positive. The buy panel appears only
		// when something costs money.
		if (coinPrice > 0)
		{
			this.priceLabelCoin.text += coinPrice.ToString();
		}
		if (cpPrice > 0)
		{
			this.priceLabelCP.text += cpPrice.ToString();
		}
		if (coinPrice > 0 || cpPrice > 0)
		{
			this.buyPanel.SetActiveRecursively(true);
			this.totalBar.SetActiveRecursively(true);
			if (coinPrice <= 0)
			{
				this.totalCoin.SetActiveRecursively(false);
			}
			if (cpPrice <= 0)
			{
				this.totalCP.SetActiveRecursively(false);
			}
			this.enableButtonBounce(this.buyButton, this._buyButtonOrgScale);
		}
		else
		{
			this.buyPanel.SetActiveRecursively(false);
			this.totalBar.SetActiveRecursively(false);
		}
		// The snapshot is refreshed every time the price changes, so it keeps the last owned
		// setup.
		this.updateRestoringData();
	}

	private void save()
	{
		// Unowned previews are undone first, so the saved car holds only owned items, colours and
		// textures.
		this.restoreIfItemUnpurchased();
		CreateCarViewController.mainClass.savecar(this.usingSlot, this.currentCar);
		CreateCarViewController.mainClass.saveAll();
		AudioController.PlayOneShot(2);
	}

	private void load()
	{
	}

	static CreateCarViewController()
	{
		CreateCarViewController.CurrentTutorialMaskState = TutorialMaskState.None;
		// Runs before any instance is created, so menuButtons gets these eight slots when its
		// field initializer runs.
		CreateCarViewController.numOfPage = 8;
	}
}
