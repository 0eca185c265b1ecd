/*
 * Runs one lap-race scene. Start loads the chosen track prefab, makes the current car drivable,
 * wires button and setting events, and reads the stored best time. After that, Update drives the
 * timer, camera tilt, upset detection and, in free mode, jump scoring, but only while the state is
 * Playing. Track colliders report contacts to onCollisionWithContacts, which advances checkpoints
 * in strict order, records lap splits and calls endGame after the last lap; finishGame later shows
 * results. The static setters and Enable flags must be set before Start, which reads them once.
 */
using UnityEngine;
using System.Collections;
using System;

public class Racing_GameScene : MonoBehaviour
{
	/// <summary>
	/// Thresholds for the upset check in Update: the car must be tilted at least TURN_CAR_ANGLE
	/// degrees, move at or below TURN_CAR_SPEED, and stay that way for TURN_CAR_TIME seconds.
	/// </summary>
	private const float TURN_CAR_SPEED = 20;
	private const float TURN_CAR_ANGLE = 60;
	private const float TURN_CAR_TIME = 3;

	/// <summary>
	/// Assigned to the live scene in Start, so other objects can reach it without holding a
	/// reference.
	/// </summary>
	public static Racing_GameScene Instance;
	/// <summary>
	/// Cached in Start from MainClass.sharedInstance. It supplies the car, hides the bars, reports
	/// scores and holds the save data.
	/// </summary>
	private static MainClass mainClass;
	
	public enum RacingTrackType
	{
		createACar3D_RacingTrackType_1,
		createACar3D_RacingTrackType_2,
		createACar3D_RacingTrackType_3,
		createACar3D_RacingTrackType_4
	};
	
	/// <summary>
	/// Static, so it survives loading this scene. Start picks the prefab, lighting and best-time
	/// key from it, and its int value indexes the top-score list and the top-score button.
	/// </summary>
	public static RacingTrackType racingTrackType;
	
	
	/// <summary>
	/// Only Playing runs the race logic in Update. The pause button toggles between Playing and
	/// Pause, endGame sets End and finishGame sets Result.
	/// </summary>
	public enum RacingState
	{
		RacingState_Intro,
		RacingState_Playing,
		RacingState_Pause,
		RacingState_End,
		RacingState_Result
	};
		
	// Objects
	public AudioListener audioListener;//audioListenerObj
	public Transform startPoint;//startPoint	
	public Transform camFocus;
	
	public GameObject wheelLeft; //wheelLeftOutter interface
	
	public GameObject wheelRight; //wheelRightOutter interface	
	
	public GameObject ingameUI;
	public AccelerometerCarControl accelerometerCarControl;
	public TopScoreBtn3D topScoreBtn3D;	
	public GameObject pauseMenu;
	public GameObject lastLapObject; //LapTimeBase
	public FreeMode_WhiteScreen whiteScreen; 

	public GameObject carStats;
	public GameObject finishText; //yajiFinish	
	
	// Text
	public TextMesh meterMesh, lapMesh, timerMesh, lap1TimerMesh, bestTimerMesh;
	
	//Private Properties
	private static string _LeaderboardID;
	/// <summary>
	/// Read once in Start to show or hide every renderer under carStats.
	/// </summary>
	private static bool _EnableCarStatPanel = true;
	/// <summary>
	/// When true, Start moves speedMeter to the position of speedMeter_secPos.
	/// </summary>
	private static bool _EnableSpeedMeterSecPos = false;
	
	//speedMeter speedMeter_secPos
	public Transform speedMeter;
	public Transform speedMeter_secPos;
	
	
	public TextMesh meterShadowMesh, lapShadowMesh, timerShadowMesh, lap1TimerShadowMesh, bestTimerShadowMesh;
	public TextMesh checkPtMesh;
	
	// Skybox
	public Material skyboxSunset;
	
	// Car Control
	private CarControl carControl;
	private CarObject carObject;
	
	//Race stats
	private int nextCheckPt = 1;
	/// <summary>
	/// The checkOrder of the last checkpoint passed in sequence. resetCar respawns the car there,
	/// and touching it again clears bWrongCheckPtOrder.
	/// </summary>
	private int lastTouchCheckPt = 0;
	/// <summary>
	/// Set when the car touches a checkpoint that is neither the next nor the last one. While it is
	/// set, no checkpoint counts.
	/// </summary>
	private bool bWrongCheckPtOrder = false;
	private int curLap = 1;
	/// <summary>
	/// Overwritten in Start by the track's totalLaps.
	/// </summary>
	public int totalLap = 2;
	private int totalCheckPt;

	//Camera Action
	private SmoothFollow followCarCamera;	
	
	//Timer
	private float curTime = 0;	
	
	//States
	private RacingState racingState = RacingState.RacingState_Intro;
	
	//Result tool
	private MG_Result _mgResult;
	/// <summary>
	/// Holds one split per lap and is sized to totalLap. lapEndTime keeps curTime at the end of the
	/// previous lap, so each entry is that lap's own time.
	/// </summary>
	private float[] lapTimeArray;
	private float lapEndTime;
	
	//Car control
	private TouchCarControl touchCarControl;
	
	//Control Type
	private bool bAccControl = false;
	
	//Track Property
	private TrackProperty trackProperty;
	
	//BestTime
	private float bestTime;
	
	//Finger manager
	private FingerManager fingerManager;
	
	//wheel rotation
	private Vector3 wheelOrgScale;
	/// <summary>
	/// iTween arguments that grow a wheel button to 1.15 times wheelOrgScale over 0.5 s, ignoring
	/// time scale.
	/// </summary>
	private Hashtable wheelScaleHash;
		
	//CheckPt
	private RacingCheckPt[] racingCheckPtArray;
	
	//carBody
	private CarBody carBody;
	
	//TurnCarCondition
	private float curTrunCarTime = 0;
	
	//Record
	private bool bNewRecord = false;
	
	
	/// <summary>
	/// Freedrive
	/// </summary>
	public FreeDriveHighScorePanel highJumpScorePanel;
	public FreeDriveHighScorePanel longJumpScorePanel;
	public FreeDriveHighScorePanel ringScorePanel;
	
	private FreeDriveLeaderboard _fdLeaderboard;
	public FreeDriveLeaderboard myBestRecord = new FreeDriveLeaderboard();
	/// <summary>
	/// World position where the car last left the ground. Long jump distance is measured
	/// horizontally from here.
	/// </summary>
	private Vector3 _longJumpStartPt;
	/// <summary>
	/// The off-ground flag from the previous Playing frame, used to spot the take-off frame.
	/// </summary>
	private bool _isCarPreviouslyOffground = false;
	/// <summary>
	/// Set by the CarBody collision event and cleared at the end of every Playing frame, so it is
	/// true for at most one frame after a hit.
	/// </summary>
	private bool _isCarJustCollided = false;
	
	private static bool _EnableFreeMode = false; //Set true then freedrive mode will be activated
	
	
	
	public static void setRacingTrack(RacingTrackType _racingTrackType){
		racingTrackType = _racingTrackType;
	}
	
	/// <summary>
	/// The stored id is passed to mainClass.reportScore whenever a new best time is set.
	/// </summary>
	public static void SetLeaderboardID(string id)
	{
		_LeaderboardID = id;
		Debug.Log("Use leaderboard ID: " + id);
	}
	
	public static void EnableCarStatPanel(bool b)
	{
		_EnableCarStatPanel = b;
	}
	
	public static void EnableSpeedMeterSecPos(bool b)
	{
		_EnableSpeedMeterSecPos = b;
	}
	
	public static void EnableFreeMode(bool b)
	{
		_EnableFreeMode = b;
	}
	
	// Use this for initialization
	void Start () 
	{
		Instance = this;
		mainClass = MainClass.sharedInstance;
		
		// The left wheel's scale serves as the rest scale for both wheel buttons, and wheelClicked
		// restores them to it.
		wheelOrgScale = wheelLeft.transform.localScale;
		wheelScaleHash = iTween.Hash("x", wheelOrgScale.x * 1.15f, "y", wheelOrgScale.y * 1.15f, "z", wheelOrgScale.z * 1.15f, "time", 0.5, "ignoretimescale", true);
		
		mainClass.hideProfileBar();
		mainClass.hideCarNameBar();
		
		//Get finger manager
		fingerManager = FindObjectOfType(typeof(FingerManager)) as FingerManager;

		AudioController.PlayMusic(2);//gameplay
		AdController.destroyAD();
		
		// initCar must run first: TouchCarControl, resetControl and carBody all need the
		// carControl it assigns.
		initCar();
		touchCarControl = new TouchCarControl(carControl);
		registerListeners();		
		resetControl();
		preloadResources();
		
		// The counters reset so that the first checkpoint to hit is order 1, while order 0 is the
		// line that closes a lap.
		nextCheckPt = 1;
		lastTouchCheckPt = 0;
		bWrongCheckPtOrder = false;
		curLap = 1;
		curTime = 0;
		carBody = carControl.getCarBody();		
		
		//Load best time
		bestTime = PlayerPrefs.GetFloat(racingTrackType.ToString()+"_BestTime", 0);
		checkPtMesh.text = "Next CheckPt:" + nextCheckPt;
		bestTimerShadowMesh.text = bestTimerMesh.text = TopScore3D.floatToTimerText(bestTime);
		lap1TimerShadowMesh.text = lap1TimerMesh.text = string.Empty;
		
		racingState = RacingState.RacingState_Intro;
		_mgResult = GameObject.FindWithTag("MG_Result").GetComponent<MG_Result>();
		
		GameObject racingTrack;
		// Tracks 1 and 3 use white ambient light, and track 2 uses a warm color with the sunset
		// skybox. Track 4 and any other value take the default branch, which leaves lighting
		// unchanged.
		switch(racingTrackType){
			case RacingTrackType.createACar3D_RacingTrackType_1:	
				RenderSettings.ambientLight = Color.white;
				racingTrack = (GameObject)Instantiate((GameObject)Resources.Load("prefab/Environment/LapEnvironment/RacingTrack_1"));			
				break;
			case RacingTrackType.createACar3D_RacingTrackType_2:
				RenderSettings.ambientLight = new Color32(234, 179, 128, 129);
				RenderSettings.skybox = skyboxSunset;
				racingTrack = (GameObject) Instantiate((GameObject)Resources.Load("prefab/Environment/LapEnvironment/RacingTrack_2"));
				break;
			case RacingTrackType.createACar3D_RacingTrackType_3:
				RenderSettings.ambientLight = Color.white;
				racingTrack = (GameObject) Instantiate((GameObject)Resources.Load("prefab/Environment/LapEnvironment/RacingTrack_3"));
				break;
			default:
				racingTrack = (GameObject) Instantiate((GameObject)Resources.Load("prefab/Environment/LapEnvironment/RacingTrack_4"));
				Debug.Log("Wrong racingTrackType");
				break;				
		}
		
		// Each ColliderCallback in the spawned track gets this scene as its colliderDelegate.
		ColliderCallback[] ccArray = racingTrack.GetComponentsInChildren<ColliderCallback>();
		foreach (ColliderCallback cc in ccArray) {
			cc.colliderDelegate = this;
		}
		racingCheckPtArray = racingTrack.GetComponentsInChildren<RacingCheckPt>();
		// The checkpoint count is the modulus for nextCheckPt. With 4 checkpoints ordered 0 to 3,
		// the required sequence is 1, 2, 3, 0.
		totalCheckPt = racingCheckPtArray.Length;
		
		followCarCamera = GameObject.FindWithTag("MainCamera").GetComponent<SmoothFollow>();
		
		trackProperty = racingTrack.GetComponent<TrackProperty>();
		
		// The lap count comes from the track and replaces the inspector value, and lapTimeArray is
		// sized to match.
		totalLap = trackProperty.totalLaps;
		lapTimeArray = new float[totalLap];
		lapShadowMesh.text = lapMesh.text = curLap + "/" + totalLap;
		FlurryController.LogEvent("Scene Visit", "Scene", Application.loadedLevelName);
		
		CarControlSetting.SetControlSensitivity(1);	//use 1 for 100%
		
		Renderer[] rendererArray = carStats.GetComponentsInChildren<Renderer>();
		foreach(Renderer renderer in rendererArray){
			renderer.enabled = _EnableCarStatPanel;
		}
		if(_EnableSpeedMeterSecPos)
			speedMeter.position = speedMeter_secPos.position;		
			
		initMyBestRecord();
		
		/// <summary>
		/// Freedrive
		/// </summary>		
		highJumpScorePanel.enable(_EnableFreeMode);
		longJumpScorePanel.enable(_EnableFreeMode);
		
		// Online scores are fetched only in free mode. Otherwise _fdLeaderboard stays null, which
		// skips the online comparisons in updateHighScores.
		if(_EnableFreeMode)
			StartCoroutine(getOnlineScores());	
		
	}
	
	/// <summary>
	/// High jump reads the "highestScore_" key first and falls back to "largestHeightReached". Long
	/// jump and ring read only their "highestScore_" keys. Missing keys give 0, and stored floats
	/// are truncated to int.
	/// </summary>
	private void initMyBestRecord(){
		//high jump
		if(PlayerPrefs.HasKey("highestScore_"+FreeDriveScoreType.highJumpScore)) //exist in PlayerPrefs Data
			myBestRecord.highJumpScore = (int) PlayerPrefs.GetFloat("highestScore_"+FreeDriveScoreType.highJumpScore, 0);
		else if(PlayerPrefs.HasKey("largestHeightReached"))	//exist in PlayerPrefs Data of older version
			myBestRecord.highJumpScore = (int) PlayerPrefs.GetFloat("largestHeightReached", 0);
		else
			myBestRecord.highJumpScore = 0;
			
		//long jump
		myBestRecord.longJumpScore = (int) PlayerPrefs.GetFloat("highestScore_"+FreeDriveScoreType.longJumpScore, 0);
			
		//ring
		myBestRecord.ringScore = (int) PlayerPrefs.GetFloat("highestScore_"+FreeDriveScoreType.ringScore, 0);
		
	}
	
	/// <summary>
	/// Set the best score to local if it's greater then the current value
	/// score: must be greater then the current value
	/// </summary>
	public void setMyBestScore(FreeDriveScoreType st, int score){
		// Overwrites the chosen field without comparing, so the caller must pass only a better
		// score. A type not listed changes nothing.
		switch(st){
			case FreeDriveScoreType.highJumpScore:
				myBestRecord.highJumpScore = score;
				break;
			case FreeDriveScoreType.longJumpScore:
				myBestRecord.longJumpScore = score;
				break;
			case FreeDriveScoreType.ringScore:
				myBestRecord.ringScore = score;
				break;			
		}
			
	}
	
	private IEnumerator getOnlineScores(){
		WWW www = new WWW("http://scores.example/iphone/games/carCreator3D/getFDLeaderboard.php");
		yield return www;
		// On a network error the coroutine starts a new copy of itself to retry.
		if(www.error != null) {
			Debug.LogWarning("Cannot fetch online high score " + www.error);
			StartCoroutine(getOnlineScores());//if get no result, retry fetching result
		}else if(www.text.Length >= 22 && www.text.Substring(0, 22) == "<FreeDriveLeaderboard>"){
			_fdLeaderboard = XMLSerializer.DeserializeObjectFromText<FreeDriveLeaderboard>(www.text);
			highJumpScorePanel.setOnlineHighestScore(_fdLeaderboard.highJumpScore);
			longJumpScorePanel.setOnlineHighestScore(_fdLeaderboard.longJumpScore);
			ringScorePanel.setOnlineHighestScore(_fdLeaderboard.ringScore);
		}else{
			Debug.LogWarning("Cannot fetch online high score");
		}	
	}
	
	/// <summary>
	/// Posts all three bests from myBestRecord with the device identifier, and the type field is
	/// always the high jump name. The key field is an MD5 of those same values, concatenated in
	/// field order plus a fixed suffix, so it must be rebuilt whenever a field changes. A network
	/// error restarts the coroutine.
	/// </summary>
	public IEnumerator sendOnlineScore(){
		Debug.Log("Send online score: h-"+myBestRecord.highJumpScore +" l-"+myBestRecord.longJumpScore+" r-"+myBestRecord.ringScore);
		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("udid", iPhoneSettings.uniqueIdentifier);
		wwwForm.AddField("highJumpScore", myBestRecord.highJumpScore.ToString());
		wwwForm.AddField("longJumpScore", myBestRecord.longJumpScore.ToString());
		wwwForm.AddField("ringScore", myBestRecord.ringScore.ToString());
		wwwForm.AddField("type", FreeDriveScoreType.highJumpScore.ToString());
		wwwForm.AddField("key", 
			SecurityUtils.Md5Sum(iPhoneSettings.uniqueIdentifier + 
				myBestRecord.highJumpScore.ToString() + 
				myBestRecord.longJumpScore.ToString() + 
				myBestRecord.ringScore.ToString() + 				
				FreeDriveScoreType.highJumpScore.ToString() + "SCORE_SALT_PLACEHOLDER"));
		WWW www = new WWW( "http://scores.example/iphone/games/carCreator3D/submitScore.php", wwwForm);
		yield return www;
		if(www.error != null) {
			Debug.Log(www.error);
			StartCoroutine(sendOnlineScore());//if get no result, retry fetching result
		}	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// This block runs only while Playing, so Intro, Pause, End and Result freeze the timer,
		// controls and scoring. The speed readout at the end updates in every state.
		if(racingState == RacingState.RacingState_Playing){
			curTime += Time.deltaTime;
			
			//Update the player controlling
			touchCarControl.controlUpdate();
			
			//Update local values
			updateTimer();
			updateHighScores();
			
			//Update camera action			
			if(bAccControl){
				// Camera roll is up to 50 degrees against the steer. With an accelerometer angle
				// of 15 and maxWheelYAngles of 30, zRotation is -25; in touch mode, 0.5 from
				// getCurWheelAngleInPercentage also gives -25.
				followCarCamera.zRotation = -accelerometerCarControl.getCurAngle() * 50 / carControl.netCarSpecModifier.maxWheelYAngles;
			}else
				followCarCamera.zRotation = -touchCarControl.getCurWheelAngleInPercentage() * 50;
			
			//TurnCarCondition
			float curPitchAngle = carBody.transform.eulerAngles.x % 360;
			float curRollAngle = carBody.transform.eulerAngles.z % 360;
			if((Mathf.Abs(curRollAngle) >= TURN_CAR_ANGLE && Mathf.Abs(curRollAngle) <= 300 ) 
				|| (Mathf.Abs(curPitchAngle) >= TURN_CAR_ANGLE && Mathf.Abs(curPitchAngle) <= 300)){
				// The upset timer grows only while the car is also slow. Once it reaches 3 s,
				// whiteScreen.fadeIn is called on every later frame while the car stays upset. Any
				// upright or faster frame resets the timer to 0.
				if(carControl.getSpeed() <= TURN_CAR_SPEED){
					if(curTrunCarTime >= TURN_CAR_TIME){
						whiteScreen.fadeIn();
					}
					curTrunCarTime += Time.deltaTime;
				}else
					curTrunCarTime = 0;
			}else
				curTrunCarTime = 0;
			
			/// <summary>
			/// Freedrive
			/// </summary>
			
			//High Jump
			bool _isCarOffground = carControl.isCarOffGround();
			
			// High jump recording starts when the car is airborne above the panel's minimum
			// height, and stops on landing.
			if(_EnableFreeMode){
				if((!highJumpScorePanel._canRecordScore) && _isCarOffground){
					if(carBody.transform.position.y > highJumpScorePanel.minimumScoreToShowSectionScorePanel){
						highJumpScorePanel.startRecordSectionScore();
					}
				}else if(highJumpScorePanel._canRecordScore && !_isCarOffground){
					highJumpScorePanel.stopRecordSectionScore();
				}
				highJumpScorePanel.enableScoreRecord(_isCarOffground);
				
				//Long Jump
				if(!_isCarPreviouslyOffground && _isCarOffground){	
					_longJumpStartPt = carBody.transform.position;
				}
				
				Vector3 jumpPt = carBody.transform.position - _longJumpStartPt;
				jumpPt = new Vector3(jumpPt.x , 0, jumpPt.z);
				
				// Long jump recording starts only past the panel's minimum distance, and stops on
				// landing or on the frame after a collision.
				if(!longJumpScorePanel._canRecordScore && _isCarOffground && jumpPt.magnitude > longJumpScorePanel.minimumScoreToShowSectionScorePanel)
					longJumpScorePanel.startRecordSectionScore();
				else if(longJumpScorePanel._canRecordScore && (!_isCarOffground || _isCarJustCollided))
					longJumpScorePanel.stopRecordSectionScore();
				
				longJumpScorePanel.enableScoreRecord(_isCarOffground && jumpPt.magnitude > longJumpScorePanel.minimumScoreToShowSectionScorePanel);			
			}	
			// Saved after the free mode block so the next frame can detect take-off.
			_isCarPreviouslyOffground = _isCarOffground;
			
			_isCarJustCollided = false;
		}
		
		meterMesh.text = string.Empty + carControl.getSpeed() + " km/h";
		meterShadowMesh.text = meterMesh.text;
	}
	
	[ContextMenu("Reset Best Record")]
	public void resetBestRecord(){
		Racing_GameScene.ResetBestRecord();
	}
	
	/// <summary>
	/// Deletes the best-time key for every track enum name. This is the same key that Start reads
	/// and the finish line writes.
	/// </summary>
	public static void ResetBestRecord(){
		string[] tracks = Enum.GetNames(typeof(RacingTrackType));
		foreach(string s in tracks){
			if(PlayerPrefs.HasKey(s+"_BestTime"))
				PlayerPrefs.DeleteKey(s+"_BestTime");
		}
	}
	
	/// <summary>
	/// Lets other objects change the state. Nothing in this class moves from Intro to Playing, so
	/// the race starts only through this call.
	/// </summary>
	public void setState(RacingState racingState){
		this.racingState = racingState;
	}
	
	/// <summary>
	/// The pause menu is activated briefly while every scene object's renderer materials are
	/// walked, then hidden again. On track 4, its quit button is pointed at the "Garage" level.
	/// </summary>
	private void preloadResources(){
		pauseMenu.SetActiveRecursively(true);
		GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		
		int i = 0;
		while(i< allObjects.Length){
			if(allObjects[i].renderer != null){
				foreach(Material material in allObjects[i].renderer.materials){
					if(material.mainTexture){
					}
				}
			}
			i++;
		}
		if(racingTrackType == RacingTrackType.createACar3D_RacingTrackType_4)
			pauseMenu.GetComponentInChildren<MG_QuitBtn>().toLevel = "Garage";		
		
		pauseMenu.SetActiveRecursively(false);
	}
	
	private void updateTimer(){
		// Both text meshes show the same text, formatted by TopScore3D.floatToTimerText.
		timerMesh.text = TopScore3D.floatToTimerText(curTime);
		timerShadowMesh.text = timerMesh.text;
	}
	
	///<summary>
	///Update the sectionHighScore display on screen
	///</summary>
	private void updateHighScores(){
		// Both scores below update only while free mode is on and the high jump panel is
		// recording.
		if(_EnableFreeMode && highJumpScorePanel._canRecordScore){
			//High Jump
			int highJumpScore = Mathf.RoundToInt(carBody.transform.position.y);
			highJumpScore = Mathf.Clamp(highJumpScore, 0, 9999);
			
			if(highJumpScore > highJumpScorePanel._thisScoreSessionHighestScore){
				highJumpScorePanel.setSectionHighestScore(highJumpScore);
			}
			
			if(highJumpScore > highJumpScorePanel._highestScoreReached){
				highJumpScorePanel.setPersonalHighestScore(highJumpScore);
				highJumpScorePanel.startBreakRecordEffect();
			}
			
			if(_fdLeaderboard != null && highJumpScore > _fdLeaderboard.highJumpScore){
				_fdLeaderboard.highJumpScore = highJumpScore;
				highJumpScorePanel.setNewOnlineHighestScore(highJumpScore);
			}
			
			
			//Long Jump
			Vector3 jumpPt = carBody.transform.position - _longJumpStartPt;
			jumpPt = new Vector3(jumpPt.x , 0, jumpPt.z);		
			int longJumpScore = Mathf.RoundToInt(jumpPt.magnitude);
			longJumpScore = Mathf.Clamp(longJumpScore, 0, 9999);
			
			if(longJumpScore > longJumpScorePanel._thisScoreSessionHighestScore){
				longJumpScorePanel.setSectionHighestScore(longJumpScore);
			}
			
			if(longJumpScore > longJumpScorePanel._highestScoreReached){
				longJumpScorePanel.setPersonalHighestScore(longJumpScore);
				longJumpScorePanel.startBreakRecordEffect();
			}
			
			if(_fdLeaderboard != null && longJumpScore > _fdLeaderboard.longJumpScore){
				_fdLeaderboard.longJumpScore = longJumpScore;
				longJumpScorePanel.setNewOnlineHighestScore(longJumpScore);
			}
		}
		
	}

	[ContextMenu("Reset Car")]
	public void resetCar(){
		// Respawns the car at the checkpoint whose order equals lastTouchCheckPt, with that
		// checkpoint's rotation and with velocity and spin cleared. If none matches, nothing
		// moves.
		foreach(RacingCheckPt racingCheckPt in racingCheckPtArray){
			if(racingCheckPt.checkOrder == lastTouchCheckPt){				
				Bounds bounds = racingCheckPt.collider.bounds;
				
				// The car is lowered from the checkpoint center by half the collider height, minus
				// two wheel radii, plus 0.5. A height of 10 and a radius of 0.5 give a drop of 5 -
				// 1 + 0.5 = 4.5.
				Vector3 newPos = racingCheckPt.transform.position - new Vector3(0,(bounds.max.y - bounds.min.y)/2 - carControl.getWheelRadius() * 2 + 0.5f,0);
				carBody.transform.position = newPos;
				carBody.transform.rotation = racingCheckPt.transform.rotation;
				carControl.carBody.angularVelocity = Vector3.zero;
				carControl.carBody.velocity = Vector3.zero;
				
				break;
			}
		}
	}
	
	public void onCollisionWithContacts(Hashtable contactPair)
	{	
		// Contacts in the first half second after the level loads are ignored.
		if(Time.timeSinceLevelLoad > 0.5f){
			Collider thisCollider = (Collider) contactPair["thisCollider"];
			// Colliders are told apart by GameObject name: "CheckPt" or "Boost".
			if (thisCollider.name == "CheckPt"){
				RacingCheckPt cp = (RacingCheckPt)thisCollider.gameObject.GetComponent("RacingCheckPt");
				// A checkpoint counts only if it is the next one and no wrong-order touch is
				// pending.
				if(nextCheckPt == cp.checkOrder && !bWrongCheckPtOrder){
					lastTouchCheckPt = nextCheckPt;
					// Advances and wraps. With 4 checkpoints, touching 3 sets next to 0, the lap
					// line.
					nextCheckPt = (++nextCheckPt) % totalCheckPt;
					// Order 0 closes a lap. The split is stored before curLap increments because
					// showLastLapTime reads lapTimeArray[curLap-1]. Finishing lap 1 at 62 s and
					// lap 2 at 120 s stores 62 and 58.
					if(cp.checkOrder == 0){					
						//Save best time
						lapTimeArray[curLap-1] = curTime - lapEndTime;
						lapEndTime = curTime;
						
						showLastLapTime();
						
						curLap++;
						if(curLap > totalLap){//no difference between putting this line here or after "endGame();"
							// A best time below 0.01 counts as none, so the first finish always
							// sets a record; otherwise the total race time must beat the stored
							// one. A record is saved, then reported as the digits from
							// TopScore3D.floatToTimerDigits.
							if((bestTime > 0.01 && curTime < bestTime) || bestTime < 0.01){
								bNewRecord = true;
								bestTimerShadowMesh.text = bestTimerMesh.text = timerMesh.text;
								PlayerPrefs.SetFloat(racingTrackType.ToString()+"_BestTime", curTime);							
								mainClass.reportScore(int.Parse(TopScore3D.floatToTimerDigits(curTime)), _LeaderboardID);							
							}
							
							AudioController.PlayMusic(5);//game_win
								
							// The top-score button gets this track's index before endGame stops
							// the car.
							topScoreBtn3D.lapIndex = (int)racingTrackType;	
							endGame();
						}else
							lapShadowMesh.text = lapMesh.text = curLap + "/" + totalLap;
						
					}
					checkPtMesh.text = "Next CheckPt:" + nextCheckPt;					
				}else{
					// A wrong checkpoint blocks progress until lastTouchCheckPt is touched again.
					// With last 2 and next 3, touching 1 sets the flag, touching 3 is then
					// ignored, and touching 2 restores counting.
					if(lastTouchCheckPt != cp.checkOrder)
						bWrongCheckPtOrder = true;
					else
						bWrongCheckPtOrder = false;
				}				
			}else if (thisCollider.name == "Boost"){
				// A boost pad applies its own speed and duration, and then its reGen is called.
				RacingItemBoost racingItemBoost = (RacingItemBoost)thisCollider.gameObject.GetComponent("RacingItemBoost");
				
				carControl.boost(racingItemBoost.speed, racingItemBoost.duration);
				racingItemBoost.reGen();
			}
		}
	}
	
	private void showLastLapTime(){
		// Shows the lap panel and shakes it for 2 s, then from 1.7 s fades its alpha to 0 over 0.8
		// s. resetLastTimeObject restores alpha instantly and hides the panel for the next lap.
		lastLapObject.SetActiveRecursively(true);
		iTween.ShakeScale(lastLapObject, iTween.Hash("x", 0.1, "y", 0.1, "z", 0.1, "time", 2));
		iTween.ColorTo(lastLapObject, iTween.Hash("a", 0, 
			"includechildren", true, 
			"namedcolorvalue", "_Color",
			"delay", 1.7,
			"time", 0.8,	
			"oncomplete", "resetLastTimeObject",
			"oncompletetarget", gameObject
			));
		lap1TimerShadowMesh.text = lap1TimerMesh.text = "Lap Time: " + TopScore3D.floatToTimerText(lapTimeArray[curLap -1]);		
	}
	
	private void resetLastTimeObject(){
		iTween.ColorTo(lastLapObject, iTween.Hash("a", 1, 
			"includechildren", true, 
			"namedcolorvalue", "_Color",	
			"time", 0d
			));
		lastLapObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Makes the same choice as onCarControlModeChanged but reads the current setting. Start calls
	/// it once, after TouchCarControl exists.
	/// </summary>
	public void resetControl(){
		if(CarControlSetting.GetControlMode() == CarControlMode.Acc)	{
			setCarControlToAcc();
		}else{
			setCarControlToTouch();
		}
	}
	
	private void onCarControlModeChanged(CarControlMode ccm){
		if(ccm == CarControlMode.Acc){
			setCarControlToAcc();
		}else{
			setCarControlToTouch();
		}
	}
	
	/// <summary>
	/// Only the accelerometer control takes live sensitivity changes; touch sensitivity is applied
	/// when switching to touch.
	/// </summary>
	private void onCarControlSensitivityChanged(float to){
		accelerometerCarControl.setSensitivity(to);
	}
	
	/// <summary>
	/// Accelerometer mode hides both wheel buttons and sets bAccControl, which switches the source
	/// of the camera tilt in Update.
	/// </summary>
	private void setCarControlToAcc(){
		accelerometerCarControl.setEnableAcc(true);
		accelerometerCarControl.setControl(carControl);
		accelerometerCarControl.setSensitivity(CarControlSetting.GetControlSensitivity());
		
		wheelLeft.SetActiveRecursively(false);
		wheelRight.SetActiveRecursively(false);
		
		bAccControl = true;
	}
	
	/// <summary>
	/// Touch mode clears carControl.manualControl, disables the accelerometer and shows the wheel
	/// buttons.
	/// </summary>
	private void setCarControlToTouch(){
		carControl.manualControl = false;
		
		touchCarControl.setSensitivity(CarControlSetting.GetControlSensitivity());
		
		
		accelerometerCarControl.setEnableAcc(false);
		wheelLeft.SetActiveRecursively(true);
		wheelRight.SetActiveRecursively(true);
		
		bAccControl = false;
	}
	
	/// <summary>
	/// Zero torque lets the car coast, and the End state stops the race logic in Update. Results
	/// appear only when finishGame is called later.
	/// </summary>
	private void endGame(){
		carControl.setWheelTorque(0);		
		
		racingState = RacingState.RacingState_End;
		
		ingameUI.SetActiveRecursively(false);
		finishText.SetActiveRecursively(true);	
	}
	
	public void finishGame(){
		racingState = RacingState.RacingState_Result;
		
		// The reward is 2, 4 or 6 for tracks 1 to 3. Track 4 keeps the default 2 and reports no
		// completed action.
		int reward = 2;
		
		switch(racingTrackType){
		case RacingTrackType.createACar3D_RacingTrackType_1:
			reward = 2;
			TapjoyController.actionComplete(CurrentPlatformSetting.tapjoyPlayPerActionIDs[1]);
			Debug.Log("Action Complete: Finish Track 1");
			break;			
		case RacingTrackType.createACar3D_RacingTrackType_2:
			reward = 4;
			TapjoyController.actionComplete(CurrentPlatformSetting.tapjoyPlayPerActionIDs[2]);
			Debug.Log("Action Complete: Finish Track 2");
			break;
		case RacingTrackType.createACar3D_RacingTrackType_3:
			reward = 6;
			TapjoyController.actionComplete(CurrentPlatformSetting.tapjoyPlayPerActionIDs[3]);
			Debug.Log("Action Complete: Finish Track 3");
			break;
		}
		
		_mgResult.activate(reward, 0, curTime, 0, bNewRecord);
		
		// The top-score entry uses the current slot's car name and the total race time.
		TopScore3D.addRecord((int)racingTrackType, 
			new TopScoreRecord(mainClass.currentSdcarcomponent.sdcarpart[mainClass.currentSlot].carName, curTime));		
	}
	
	private void initCar(){
		carObject = mainClass.getCurrentCar();
		
		// The camera focus is parented to the car's first bone, 1.5 units up. The car is placed at
		// startPoint before CarFactory.makeCarDrivable, and carControl is read from it afterwards.
		camFocus.parent = carObject.bones[0];
		camFocus.localPosition = new Vector3(0,1.5f,0);
		
		carObject.transform.position = startPoint.position;
		carObject.transform.rotation = startPoint.rotation;	
			
		
		CarFactory.makeCarDrivable(carObject);
		
		carControl = carObject.GetComponent<CarControl>();
	}
	
	/// <summary>
	/// These are static events, so each += here is undone by the matching -= in removeListeners,
	/// which the replay and quit handlers call. Quit and result-confirm share one handler.
	/// </summary>
	private void registerListeners()
	{
		
		MG_AccBtn.MG_AccBtn_Clicked += carAcc;
		
		MG_BrakeBtn.MG_BrakeBtn_Clicked += carBrake;
		
		MG_TurboBtn.MG_TurboBtn_Clicked += useTurbo;
		
		MG_ReplayBtn.MG_ReplayBtn_Clicked += mg_ReplayBtn_Clicked;
		
		MG_QuitBtn.MG_QuitBtn_Clicked += mg_QuitBtn_Clicked;
		
		MG_WheelBtn.MG_WheelBtn_Clicked += wheelClicked;
		
		MG_Result_ConfirmBtn.MG_Result_ConfirmBtn_Clicked += mg_QuitBtn_Clicked;
		
		MG_PauseBtn.MG_PauseBtn_Clicked += mg_PauseBtn_Clicked;
		
		MG_HelpBtn.MG_HelpBtn_Clicked += mg_HelpBtn_Clicked;
		
		CarControlSetting.CarControlModeChanged += onCarControlModeChanged;
		
		CarControlSetting.CarControlSensitivityChanged += onCarControlSensitivityChanged;
		
		CarBody.OnCollisionEntered += OnCarCollisionEnter;
	}
	
	private void removeListeners()
	{
		
		MG_AccBtn.MG_AccBtn_Clicked -= carAcc;
		
		MG_BrakeBtn.MG_BrakeBtn_Clicked -= carBrake;
		
		MG_TurboBtn.MG_TurboBtn_Clicked -= useTurbo;
		
		MG_ReplayBtn.MG_ReplayBtn_Clicked -= mg_ReplayBtn_Clicked;
		
		MG_QuitBtn.MG_QuitBtn_Clicked -= mg_QuitBtn_Clicked;
		
		MG_WheelBtn.MG_WheelBtn_Clicked -= wheelClicked;
		
		MG_Result_ConfirmBtn.MG_Result_ConfirmBtn_Clicked -= mg_QuitBtn_Clicked;
		
		MG_PauseBtn.MG_PauseBtn_Clicked -= mg_PauseBtn_Clicked;
		
		MG_HelpBtn.MG_HelpBtn_Clicked -= mg_HelpBtn_Clicked;
		
		CarControlSetting.CarControlModeChanged -= onCarControlModeChanged;
		
		CarControlSetting.CarControlSensitivityChanged -= onCarControlSensitivityChanged;
		
		CarBody.OnCollisionEntered -= OnCarCollisionEnter;
	}
	
	private void toggleDrift(){
		carControl.toggleDriftMode();
	}
	
	private void carAcc(bool bStartAcc)
	{		
		// Each accelerator button event toggles drift mode, whatever its argument.
		toggleDrift();
	}
	
	private void useTurbo(){
		// Turbo boosts with seven times the car's max wheel torque for 1, shakes the camera parent
		// for 0.5 s and pulls the camera back to distance 9. onTurboCamShakeComplete then sets the
		// distance back to 5.
		carControl.boost(carControl.netCarSpecModifier.maxWheelTorque*7, 1);		
		iTween.ShakePosition(followCarCamera.transform.parent.gameObject, iTween.Hash("x", 0.1, "y", 0.1, "time", 0.5, 
			"oncompletetarget", gameObject, "oncomplete", "onTurboCamShakeComplete"));
		followCarCamera.distance = 9;
	}
	
	private void onTurboCamShakeComplete(){
		followCarCamera.distance = 5;	
	}
	
	private void carBrake(bool bStartBrake)
	{		
		touchCarControl.bBrake = bStartBrake;
	}
	
	private void wheelClicked(bool bStartRotate, bool bLeftWheel)
	{
		// Applies only in touch mode. Pressing a wheel steers that way and grows that button,
		// while the other side's flag and scale tween are stopped and its scale restored.
		// Releasing clears both sides.
		if(CarControlSetting.GetControlMode() == CarControlMode.Touch){
			if(bStartRotate){
				if(bLeftWheel){
					touchCarControl.bWheelRight = false;	
					touchCarControl.bWheelLeft = true;					
			
					iTween.ScaleTo(wheelLeft.gameObject, wheelScaleHash);							
					
					iTween.Stop(wheelRight.gameObject, "ScaleTo");
					wheelRight.transform.localScale = wheelOrgScale;
				}					
				else{
					touchCarControl.bWheelLeft = false;
					touchCarControl.bWheelRight = true;				
				
					iTween.ScaleTo(wheelRight.gameObject, wheelScaleHash);
					
					iTween.Stop(wheelLeft.gameObject, "ScaleTo");
					wheelLeft.transform.localScale = wheelOrgScale;					
				}					
			}else{
				touchCarControl.bWheelLeft = false;
				touchCarControl.bWheelRight = false;
				
				iTween.Stop(wheelLeft.gameObject, "ScaleTo");
				wheelLeft.transform.localScale = wheelOrgScale;
				
				iTween.Stop(wheelRight.gameObject, "ScaleTo");
				wheelRight.transform.localScale = wheelOrgScale;
			}
		}
	}
	
	private void mg_ReplayBtn_Clicked()
	{
		// Replay and quit restore collisions between the CarAsset and Ground layers and detach all
		// listeners. Replay from the result screen also counts a played race and saves the user
		// data.
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CarAsset"), LayerMask.NameToLayer("Ground"), false);
		removeListeners();		
		
		if(racingState == RacingState.RacingState_Result){
			
			mainClass.currentSaveData.totalPlayRace ++;
			mainClass.saveUserDataFile();
			
		}
	}
	
	private void mg_QuitBtn_Clicked()
	{
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CarAsset"), LayerMask.NameToLayer("Ground"), false);
		removeListeners();
	}
	
	private void mg_PauseBtn_Clicked()
	{
		// Pausing sets time scale to 0, which stops Time.deltaTime and therefore curTime. It also
		// shows the pause menu, sets fingerManager.checkFirstHitOnly and disables the audio
		// listener. Pressing again undoes each step.
		if(racingState == RacingState.RacingState_Playing){
			racingState = RacingState.RacingState_Pause;
			
			Time.timeScale = 0f;
			
			pauseMenu.SetActiveRecursively(true);
			fingerManager.checkFirstHitOnly = true;
			
			audioListener.enabled = false;
		}else if(racingState == RacingState.RacingState_Pause){
			racingState = RacingState.RacingState_Playing;
			
			Time.timeScale = 1f;
			fingerManager.checkFirstHitOnly = false;
			
			pauseMenu.SetActiveRecursively(false);
			audioListener.enabled = true;
		}
	}
	
	private void mg_HelpBtn_Clicked()
	{
		// Help opens the race popup only while paused.
		if(racingState == RacingState.RacingState_Pause){
			Popup3DManager.GetInstance(Popup3DTemplateType.Race, null);			
		}
	}
	
	private void OnDestroy()
	{
		touchCarControl = null;
	}
	
	private void OnCarCollisionEnter(){
		// Subscribed to the static CarBody.OnCollisionEntered. Update reads this flag and clears
		// it.
		_isCarJustCollided = true;
	}
}
