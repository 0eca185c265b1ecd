/*
 * Runs a free-drive scene. Start takes the current car from the shared MainClass, places it at the
 * start point and makes it drivable, then subscribes to button and setting events, picks touch or
 * accelerometer steering and scatters three coins. Each frame, Update advances the touch control,
 * turns the on-screen wheel by the change in steering angle and writes the car's speed to the
 * meter. Button callbacks set the touch control's input flags or toggle between playing and
 * paused, and replay or quit unsubscribe every handler.
 */
using UnityEngine;
using System.Collections;

public class FreeDrive_GameScene : MonoBehaviour 
{
	public enum FreeDriveState
	{
		FreeDriveState_Intro,
		FreeDriveState_Playing,
		FreeDriveState_Pause,
		FreeDriveState_End,
		FreeDriveState_Result,
	};
	
	static MainClass mainClass;
	
	public Transform startPoint;
	public Transform camFocus;
	
	public GameObject wheel;
	public float maxWheelAngle 	= 90;
	public float wheelSpeed 	= 8;
	
	public TextMesh meterMesh;
	public GameObject pauseMenu;
	public GameObject mainPauseMenu;
	public GameObject optionMenu;
	
	public AccelerometerCarControl accelerometerCarControl;
	
	CarControl carControl;
	CarObject carObject;
	TouchCarControl touchCarControl;
	
	//coin things
	public GameObject coinPrefab;
	public Transform coinPosWrapper;
	int coinTaken;

	/// <summary>
	/// Steering angle from the previous frame; Update turns the wheel by the difference from it.
	/// </summary>
	private float prevWheelAngle = 0;

	/// <summary>
	/// Holds Intro, the enum's default, until Start sets Playing; the pause and option buttons act
	/// only in Playing or Pause.
	/// </summary>
	private FreeDriveState freeDriveState;
	
    // Use this for initialization
    protected void Start() 
	{
		mainClass = MainClass.sharedInstance;
		mainClass.hideProfileBar();
		
        // initCar must run first, because resetControl and the TouchCarControl constructor both
        // use the carControl it fetches.
        initCar();
        registerListeners();
		
		resetControl();
		
		initTakeCoin();
		
		touchCarControl = new TouchCarControl(carControl);
		
		freeDriveState = FreeDriveState.FreeDriveState_Playing;
    }


    // Update is called once per frame
    protected void Update() 
	{
		touchCarControl.controlUpdate();
		
		//rotate the wheel
		float changedAngle = touchCarControl.getCurWheelAngle() - prevWheelAngle;
		prevWheelAngle = touchCarControl.getCurWheelAngle();
		
		// Changes of 0.001 or less are skipped, so a still wheel is not rotated every frame.
		if(Mathf.Abs(changedAngle) > 0.001f)
		{
			wheel.transform.Rotate(Vector3.forward * changedAngle);
		}

		meterMesh.text = "" + carControl.getSpeed();
    }
	
	
	#region car control
	/// <summary>
	/// Reads the saved control mode; any mode other than Acc falls back to touch.
	/// </summary>
	public void resetControl()
	{
		if(CarControlSetting.GetControlMode() == CarControlMode.Acc)
		{
			setCarControlToAcc();
		}else
		{
			setCarControlToTouch();
		}
	}
	void setCarControlToAcc()
	{
		accelerometerCarControl.setEnableAcc(true);
		accelerometerCarControl.setControl(carControl);
		accelerometerCarControl.setSensitivity(CarControlSetting.GetControlSensitivity());
		
		Debug.Log("acc control");
		
		// Hides the on-screen wheel, because in this mode steering comes from tilt.
		wheel.SetActiveRecursively(false);
	}
	
	void setCarControlToTouch()
	{
		carControl.manualControl = false;
		accelerometerCarControl.setEnableAcc(false);
				
		wheel.SetActiveRecursively(true);
		
		Debug.Log("touch control");
	}
	
	void onCarControlModeChanged(CarControlMode ccm)
	{
		if(ccm == CarControlMode.Acc)
		{
			setCarControlToAcc();
		}else
		{
			setCarControlToTouch();
		}
	}
	
	void onCarControlSensitivityChanged(float to)
	{
		accelerometerCarControl.setSensitivity(to);
	}
	
	#endregion
	
	#region car asset
	void initCar()
	{
        carObject = mainClass.getCurrentCar();
		
		// Parents the camera focus to the car's first bone and lifts it one unit, so it follows
		// the car.
		camFocus.parent = carObject.bones[0];
		camFocus.localPosition = new Vector3(0,1,0);
		
		resetCarPosition();
		CarFactory.makeCarDrivable(carObject);
		carControl = carObject.GetComponent<CarControl>();
	}

	public void resetCarPosition()
	{
		Transform carBonesRoot = carObject.bones[0];
		carBonesRoot.position = startPoint.position;
		carBonesRoot.rotation = startPoint.rotation;
	}

	#endregion
	
	#region take coin
	void initTakeCoin()
	{
		// coinPosWrapper needs at least three children with no children of their own. The loop
		// keeps picking random slots until it finds an empty one, and each placed coin fills its
		// slot, so no slot gets two coins.
		int coinCount = 3;
		for(int i = 0; i < coinCount; i++)
		{
			GameObject newObj = (GameObject)Instantiate(coinPrefab);
			newObj.collider.isTrigger = true;
			
			// Makes this scene the coin's collision delegate; the name set below is how
			// onCollisionWithContacts tells coins apart.
			newObj.AddComponent<ColliderCallback>().colliderDelegate = this;
			
			newObj.name = "coin";
			
			bool gotPos = false;
			int posCount = coinPosWrapper.childCount;
			while(!gotPos)
			{
				int index = Random.Range(0, posCount);
				Transform pos = coinPosWrapper.GetChild(index);
				
				if(pos.childCount == 0)
				{
					gotPos = true;
					
					newObj.transform.parent = pos;
					newObj.transform.localPosition = Vector3.zero;
				}				
			}
		}
	}
	
	/// <summary>
	/// Counts and destroys the collider stored under the thisCollider key when it is named coin;
	/// other contacts are ignored.
	/// </summary>
	public void onCollisionWithContacts(Hashtable contactPair)
	{
		Collider thisCollider = (Collider)contactPair["thisCollider"];
		
		if(thisCollider.name == "coin")
		{
			coinTaken ++;
			Destroy(thisCollider.gameObject);
		}
		
	}
	#endregion
	

	
	/// <summary>
	/// These are static events, so each += here needs the matching -= in removeListeners, or the
	/// events keep calling into this scene.
	/// </summary>
	void registerListeners()
	{
		MG_AccBtn.MG_AccBtn_Clicked += carAcc;
		MG_BrakeBtn.MG_BrakeBtn_Clicked += carBrake;
		MG_ReplayBtn.MG_ReplayBtn_Clicked += mg_ReplayBtn_Clicked;
		MG_QuitBtn.MG_QuitBtn_Clicked += mg_QuitBtn_Clicked;
		MG_WheelBtn.MG_WheelBtn_Clicked += wheelClicked;
		MG_PauseBtn.MG_PauseBtn_Clicked += mg_PauseBtn_Clicked;
		MG_OptionBtn.MG_OptionBtn_Clicked += mg_OptionBtn_Clicked;
		
		CarControlSetting.CarControlModeChanged += onCarControlModeChanged;
		CarControlSetting.CarControlSensitivityChanged += onCarControlSensitivityChanged;
	}
	
	void removeListeners()
	{
		MG_AccBtn.MG_AccBtn_Clicked -= carAcc;
		MG_BrakeBtn.MG_BrakeBtn_Clicked -= carBrake;
		MG_ReplayBtn.MG_ReplayBtn_Clicked -= mg_ReplayBtn_Clicked;
		MG_QuitBtn.MG_QuitBtn_Clicked -= mg_QuitBtn_Clicked;
		MG_WheelBtn.MG_WheelBtn_Clicked -= wheelClicked;
		MG_PauseBtn.MG_PauseBtn_Clicked -= mg_PauseBtn_Clicked;
		MG_OptionBtn.MG_OptionBtn_Clicked -= mg_OptionBtn_Clicked;
		
		CarControlSetting.CarControlModeChanged -= onCarControlModeChanged;
		CarControlSetting.CarControlSensitivityChanged -= onCarControlSensitivityChanged;
	}
	
	#region button callback

	void carAcc(bool bStartAcc)
	{
		touchCarControl.bAcc = bStartAcc;
	}
	
	void carBrake(bool bStartBrake)
	{
		touchCarControl.bBrake = bStartBrake;
	}
	
	/// <summary>
	/// Both flags are cleared first, so at most one direction is active; a release, where
	/// bStartRotate is false, leaves both cleared.
	/// </summary>
	void wheelClicked(bool bStartRotate, bool bLeftWheel)
	{
		touchCarControl.bWheelLeft = false;
		touchCarControl.bWheelRight = false;
		
		if(bLeftWheel)
		{
			touchCarControl.bWheelLeft = bStartRotate;
		}else
		{
			touchCarControl.bWheelRight = bStartRotate;
		}
	}
	
	/// <summary>
	/// The false argument stops ignoring collisions between the CarAsset and Ground layers; then
	/// all handlers are unsubscribed.
	/// </summary>
	void mg_ReplayBtn_Clicked()
	{
		//great, a workaround       
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CarAsset"), LayerMask.NameToLayer("Ground"), false);
		
		removeListeners();
	}
	
	/// <summary>
	/// Takes the same steps as replay: restores CarAsset–Ground collision and unsubscribes all
	/// handlers.
	/// </summary>
	void mg_QuitBtn_Clicked()
	{
		//great, a workaround       
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CarAsset"), LayerMask.NameToLayer("Ground"), false);
		
		removeListeners();
	}
	
	/// <summary>
	/// A press while Playing sets timeScale to 0, which halts time-scaled movement, and shows the
	/// pause menu with the option panel hidden. A press while paused restores timeScale 1 and hides
	/// the menu. In any other state the button does nothing.
	/// </summary>
	void mg_PauseBtn_Clicked()
	{
		if(freeDriveState == FreeDriveState.FreeDriveState_Playing)
		{
			freeDriveState = FreeDriveState.FreeDriveState_Pause;
			Time.timeScale = 0;
			pauseMenu.SetActiveRecursively(true);
			
			if(optionMenu != null)
			{
				optionMenu.SetActiveRecursively(false);
			}
		}else if(freeDriveState == FreeDriveState.FreeDriveState_Pause)
		{
			freeDriveState = FreeDriveState.FreeDriveState_Playing;
			Time.timeScale = 1;
			pauseMenu.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Only while paused, it swaps the main pause panel for the option panel.
	/// </summary>
	void mg_OptionBtn_Clicked()
	{
		if(freeDriveState == FreeDriveState.FreeDriveState_Pause)
		{
			mainPauseMenu.SetActiveRecursively(false);
			optionMenu.SetActiveRecursively(true);
		}
	}
	#endregion
}
