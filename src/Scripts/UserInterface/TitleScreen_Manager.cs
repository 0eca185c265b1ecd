/*
 * Runs the title screen: plays title music, shows the profile bar, sets up the office and building
 * buttons by whether a player exists, and spawns decorative cars on random paths. As the GUI3D
 * button delegate it passes each press to the purchase dialog and, while one is open, to its own
 * name-entry and warning dialogs. A one-time Popup3D destroy handler opens name entry after the
 * welcome popup when no player exists. Confirming a non-empty name loads the Garage scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TitleScreen_Manager : MonoBehaviour, GUI3DButtonDelegate
    {
        private MainClass mainClass;
        public Transform carContainer;
        public GameObject[] p_carPaths;

        private string userName;
        public CreatePlayerBuilding cpb;
        public Transform buildingPos;
        public TextMesh playText;

        public GameObject enterNameDialog, enterNameBtn;
        public GameObject enterNameConfirmButton;
        public GameObject enterNameCancelButton;
        public GameObject warningDialog, warningConfirmButton;
        /// <summary>
        /// Set by showDialog and cleared by hideDialog; gates dialog handling in
        /// gui3DButtonPressEnd.
        /// </summary>
        private bool isShowingDialog;
    private DialogManager dialogManager = new DialogManager();

        public GameObject buildingButton;
        public GameObject compReportButton;
        public GameObject btn_office;

        public TextMesh enterNameLabel;

        public float minGenCarInterval = 2.0f;
        public float maxGenCarInterval = 10.0f;
        public float clearCarTemplatesInterval = 10.0f;

        public int exp = 100;

    #region monoBehaviour
    void Start()
    {
        AudioController.PlayMusic(AudioController.Musics.music_title);

        mainClass = MainClass.sharedInstance;

        // Static delegate, so button presses reach this manager while it is set.
        GUI3DButton.buttonDelegate = this;

        initPlayer();
        registerListeners();
        
        // Cars drive past only when some car slot is filled.
        if (!mainClass.areAllCarSlotsEmpty())
        {
            StartCoroutine(genCar());
        }

        FlurryController.LogEvent("Scene Visit", "Scene", Application.loadedLevelName);
    }

    void registerListeners() {
        Popup3D.OnDestroy += new Popup3D.Popup3D_StatelHandler(OnPopup3DDestroy);
    }

    void removeListeners() {
        removePopup3DListeners();
    }
    
    void removePopup3DListeners() {
        // Delegate removal matches on target and method, so a fresh delegate instance still
        // unsubscribes.
        Popup3D.OnDestroy -= new Popup3D.Popup3D_StatelHandler(OnPopup3DDestroy);
    }

    void OnPopup3DDestroy(Popup3D p3d) {
        // The event is static and can outlive this object; a destroyed Unity object compares equal
        // to null, so the handler just unsubscribes then.
        if (this == null) {
            removePopup3DListeners();
            return;
        }

        // Only the welcome popup, with no player yet, leads into name entry; the office button is
        // hidden for it.
        if (p3d.template.type == Popup3DTemplateType.welcomeScreen && !mainClass.isPlayerCreated()) {
            createUser();
            btn_office.SetActiveRecursively(false);
        }
        // The handler unsubscribes after the first popup destroyed, whatever its type.
        removePopup3DListeners();
    }
    #region gui 3d button delegate
    public void gui3DButtonPressEnd(GameObject button)
    {
        PurchaseViewController.sharedInstance.dialogGUI3DButtonPressEnd(button);
        if (isShowingDialog) dialogGui3DButtonPressEnd(button);
    }
    #endregion
    #endregion monoBehaviour

    #region cars
    IEnumerator genCar()
    {
        while (true)
        {
            // Waits a random 2 to 10 seconds by default, then spawns a random car path under
            // carContainer that removes itself after 8 seconds.
            yield return new WaitForSeconds(Random.Range(minGenCarInterval, maxGenCarInterval));
            GameObject go = Instantiate(p_carPaths[Random.Range(0, p_carPaths.Length)],
                carContainer.position, carContainer.rotation) as GameObject;
            go.transform.parent = carContainer;
            Destroy(go, 8.0f);
        }
    }

    IEnumerator clearCars()
    {
        while (true)
        {
            yield return new WaitForSeconds(clearCarTemplatesInterval);
            GameObject[] gos = GameObject.FindGameObjectsWithTag("carTemplate");
            foreach (GameObject go in gos)
            {
                Destroy(go);
            }
        }
    }
    #endregion cars

    #region buildings and player
    void initPlayer() {
        mainClass.showProfileBar();
        mainClass.hideCarNameBar();  
        createPlayerBuilding();
    }
  
    void showDialog(GameObject dialog)
    {
        isShowingDialog = true;
        Debug.Log(dialog.name);
        dialogManager.showDialog(dialog);
        // Popups are held off while the name dialog is open and let back on when it is cancelled
        // or confirmed with a name.
        if (dialog== enterNameDialog) Popup3DManager.Enable(false);
    }

    void createPlayerBuilding()
    {
        if (mainClass.isPlayerCreated())
        {
            btn_office.SetActiveRecursively(true);
            playText.text = "Office";
        }
        else
        {            
            playText.text = "Create";
            // Without a player, the office button still appears once numLoginsInThisGame is above
            // 1.
            if (!mainClass.isPlayerCreated() && PlayerPrefs.GetInt("numLoginsInThisGame", 0) > 1)
            {
                btn_office.SetActiveRecursively(true);
            }
            buildingButton.SetActiveRecursively(false);
            compReportButton.SetActiveRecursively(false);
        }
    }

    public void createUser() {
        Debug.Log("createuser");
        showDialog(enterNameDialog);
        enterNameLabel.text = string.Empty;
        // The keyboard opens one fixed update later, through delayShowKeyboard.
        StartCoroutine(delayShowKeyboard());
    }
   
    IEnumerator delayShowKeyboard () {
        yield return new WaitForFixedUpdate();
        Debug.Log ("delayShowKeyboard");
        KeyboardController.sharedInstance.lengthMax = 8;
        // Raises the dialog 2 units while typing; onKeyboardDidStop lowers it by the same amount.
        enterNameDialog.transform.position += new Vector3(0,2,0);
        KeyboardController.sharedInstance.startGettingInput(this,enterNameLabel.text); // show keyboard
	}
   
    /// <summary>
    /// Keeps the label in step with each keystroke, so confirm reads the typed name from it.
    /// </summary>
    void onKeyboardValueDidChange(KeyboardController sender) {
        enterNameLabel.text = sender.text;
    }
   
    void onKeyboardDidStop(KeyboardController sender) {
        enterNameDialog.transform.position -= new Vector3(0,2,0);
    }
	#endregion building

	#region dialog
    void hideDialog(GameObject dialog)
    {
  
        isShowingDialog = false;
        dialog.SetActiveRecursively(false);
    }

    void dialogGui3DButtonPressEnd(GameObject button)
    {
        // Only one dialog is handled per press, the name dialog taking precedence over the
        // warning.
        if (enterNameDialog.active)
        {
            if (button == enterNameBtn)
            {  
		// Tapping the name field reopens the keyboard unless it is already taking input.
		if (!KeyboardController.sharedInstance.isGettingInput) StartCoroutine(delayShowKeyboard());
            }
            else if (button == enterNameCancelButton)
            {
                hideDialog(enterNameDialog);
                Popup3DManager.Enable(true);
            } else if (button == enterNameConfirmButton)
            {
		// The name is saved before it is checked; an empty name leads to the warning dialog
		// instead of the Garage.
		mainClass.savePlayerName(enterNameLabel.text);
			
		if (enterNameLabel.text != string.Empty) {
		   Popup3DManager.Enable(true);
                   loadLevel("Garage");

                } else {
                    showDialog(warningDialog);
                }
            }
        }
        else if (warningDialog.active)
        {
            if (button.gameObject == warningConfirmButton)
            {
                hideDialog(warningDialog);
                // Closing the warning returns to name entry.
                showDialog(enterNameDialog);
            }
        }      
    }

    #endregion dialog 

    #region ibutton methods
    public void goToAnnualReport()
    {
        mainClass.displayCompInfo();
    }   
    
    public void goToFrontPage(){
		LoadScene.LoadLevel("FrontPage");
	}

	public void goToOpitions() {
        OptionScreenManager.GetInstance();
	}

    public void goToPlay()
    {
        if (mainClass.isPlayerCreated()) {
            loadLevel("Garage");
        }
        else
        {
            createUser();
        }
	}
	
	public void goToGC() {

        GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
		FlurryController.LogEvent("Game Center Btn in "+ Application.loadedLevelName);

	}
	
	public void goToMoreGame(){
		Application.OpenURL("itms-apps://itunes.com/apps/dratero");
		
		Debug.Log("More Games");
		FlurryController.LogEvent("More Games");
	}

	public void goToBuilding() {
		BuildingViewController.sharedInstance.showView();
    }

    void loadLevel(string level)
    {
		LoadScene.LoadLevel(level);
	}

    public void goToBuyCP()
    {
        PurchaseViewController PVcontroller = PurchaseViewController.sharedInstance;
        PVcontroller.showDialog(PVcontroller.buyWarningDialog);
        PVcontroller.buyWarningTitle.GetComponent<TextMesh>().text = string.Empty;
        // Makes this manager the purchase controller's delegate before init.
        PVcontroller.controllerDelegate = this;
		PVcontroller.init();
	}
	#endregion 
}
