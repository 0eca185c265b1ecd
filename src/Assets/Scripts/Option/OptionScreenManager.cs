/*
 * Runs the options screen. The static GetInstance instantiates the prefab from Resources and
 * points the FingerManager at the options camera, remembering the camera it had. It also hides the
 * reset button outside the Garage scene. Start hides both sub-panels and pauses the game by
 * setting the time scale to 0 after saving the old value. OptionScreen_Btn presses call the public
 * methods, and quit puts back the time scale and the finger camera before destroying the screen.
 */
using UnityEngine;

public class OptionScreenManager : MonoBehaviour
{
	/// <summary>
	/// These fields are static because GetInstance is static and has no instance of its own; quit
	/// reads them later to hand the camera back.
	/// </summary>
	static private FingerManager _FingerManager;
	static private Camera _PreviousFingerManagerCam;
	
	static private MainClass mainClass;
	
	public Camera cam;
	public GameObject ControlOptionPanel;
	public GameObject ResetGameDialog;
	
	public  GUI3D_ToggleButton controlToggleBtn;
	
	private float _previousTimeScale;
	
	public static string DefaultResourcesPath = "prefab/UI/Option3D";
	
	void Start()
	{
		mainClass = MainClass.sharedInstance;
		ControlOptionPanel.SetActiveRecursively(false);
		ResetGameDialog.SetActiveRecursively(false);
		// The saved value is restored by quit and resetGameConfirm. A time scale of 0 stops
		// time-based updates while the options are open.
		_previousTimeScale = Time.timeScale;
		Time.timeScale = 0;
	}

	public static void GetInstance()
	{
		GameObject prefab = (GameObject)Object.Instantiate(Resources.Load(DefaultResourcesPath));
		OptionScreenManager osm = prefab.GetComponent<OptionScreenManager>();
		
		prefab = GameObject.FindWithTag("fingerManager");

		if( prefab )
		{
			_FingerManager = prefab.GetComponent<FingerManager>();	
			_PreviousFingerManagerCam = _FingerManager.cam;			_FingerManager.cam = osm.cam;		}
		else	{			
			Debug.LogWarning("Cannot find Fingermanager, create one");
			_FingerManager = FingerManager.CreateInstance(osm.cam);		}
		
		//Check if the current scene is Garage screen
		if(Application.loadedLevelName!="Garage")
		{
			// The reset button is found by its hierarchy path and shown only in the Garage scene.
			GameObject.Find("panel_normal/gui3D_btn_resetGame").SetActiveRecursively(false);
		}
			
	}
	
	public void toggleMusic()
	{
		AudioController.ToggleMusic();
	}
	
	public void toggleSFX()
	{
		AudioController.ToggleSound();
	}
	
	public void toggleGraphics()
	{
		// Flips between Simple and Fastest only; any other quality level is left unchanged.
		if(QualitySettings.currentLevel == QualityLevel.Simple)
		{
			QualityController.SetQuality(QualityLevel.Fastest);
		} 
		else if(QualitySettings.currentLevel == QualityLevel.Fastest)
		{
			QualityController.SetQuality(QualityLevel.Simple);
		}
	}
	
	public void changeControl()
	{
		ControlOptionPanel.SetActiveRecursively(true);
	}
	
	public void changedControlMode()
	{
		//change control
		if(CarControlSetting.GetControlMode() != (CarControlMode) System.Enum.Parse(typeof(CarControlMode),controlToggleBtn.text.text,true)) //Compare with Acc/Steer
		{  		
			controlToggleBtn.toggle();
		}

	}
	
	public void quitControlOption()
	{
		ControlOptionPanel.SetActiveRecursively(false);
	}
	
	public void quit()
	{
		// The time scale and the finger camera are restored before the object is destroyed,
		// because nothing else resets them.
		Time.timeScale = _previousTimeScale;
		_FingerManager.cam = _PreviousFingerManagerCam;
		
		Object.Destroy(gameObject);
	}
	
	public void goToResetGame()
	{
		ResetGameDialog.SetActiveRecursively(true);
	}
	
	public void quitResetGameDialog()
	{
		ResetGameDialog.SetActiveRecursively(false);
	}
	
	public void resetGameConfirm()
	{
		// The time scale is restored first so that the game is not left paused during and after
		// the reset.
		Time.timeScale = _previousTimeScale;
		mainClass.resetGame();
	}
}
