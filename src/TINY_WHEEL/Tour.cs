/*
 * Runs the tour scene, where the player's car follows an animated path. Static LoadTourScene
 * stores an environment ID, a path ID and a mode, then loads "Tour". On Start, init reads these
 * values to spawn the environment and path prefabs, makes the car drivable and parents it to the
 * path's car container. Each frame the car copies the container's placement and its wheels copy
 * the ghost wheels. FixedUpdate applies maximum torque while the front ghost wheel turns and cuts
 * it when it stops. Listeners registered in init are removed by quitTour on replay, quit, confirm
 * or a level load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Tour:MonoBehaviour
{
	public string exitLevel = "Garage";

	public static void LoadTourScene(string envID, string pathID, TourMode tm)
	{
		_EnvID = envID;
		_PathID = pathID;
		_TourMode = tm;

		LoadScene.LoadLevel("Tour");
	}

	public static void LoadTourScene(string envID, string pathID)
	{
		LoadTourScene(envID, pathID, TourMode.Tour);
	}

	/// <summary>
	/// Sets the same static state as LoadTourScene without loading a scene; the values are read the
	/// next time init runs.
	/// </summary>
	public static void LoadTourToScene(string envID, string pathID, TourMode tm)
	{
		_EnvID = envID;
		_PathID = pathID;
		_TourMode = tm;
	}

	private static MainClass mainClass;

	/// <summary>
	/// Static so the values survive the scene load. The defaults resolve to
	/// "prefab/Environment/env_0" and "prefab/CarPath/carPath_t_0".
	/// </summary>
	private static string _EnvID = "0";
	private static string _PathID = "t_0";
	private static TourMode _TourMode;

	/// <summary>
	/// In embed mode this object itself is the path, and the environment, music, credit, camera and
	/// orbit-target setup are skipped.
	/// </summary>
	public bool useEmbedMode;
	public bool useRandomCar;

	public GameObject btn_reset;
	public TouchOrbit touchOrbit;
	public Tour_Credit tourCredit;

	public Transform container_car;
	public Transform ghost_wheel;
	public Transform ghost_wheel_front;
	public Transform ghost_wheel_back;

	private CarPathInfo _carPathInfo;

	// Use this for initialization
	void Start ()
	{
		init();
	}

	private Transform _car;
	private CarControl _carControl;

	private bool _isBigWheel;
	/// <summary>
	/// Vertical offset added to the path when the car has big wheels, for example moving a path at
	/// y 0 to y 0.5.
	/// </summary>
	private float _bigWheelHeight = 0.5f;
	private bool _isCarGearOff;
	private List<Wheel> _wheels;
	private Vector3 _currentWheelAngles;
	private Vector3 _previousWheelAngles;
	private List<Achievement_BeingSnapped> _achievementItems;
	private int _achLength;

	public void init ()
	{
		mainClass = MainClass.sharedInstance;

		if (!useEmbedMode) {
			mainClass.hideProfileBar();
			AudioController.PlayMusic(4);

			tourCredit.init(string.Empty, mainClass.currentSdcarcomponent.sdcarpart[mainClass.currentSlot].carName);
			instantiateEnv(_EnvID);
		}

		// Order matters. fetchWheelSize sets _isBigWheel before instantiatePath uses it, and
		// instantiatePath finds container_car and the ghost wheels before instantiateCar and
		// initWheels use them.
		fetchWheelSize();
		instantiatePath(_PathID);
		instantiateCar();
		initWheels();

		registerListeners();

		// Physics.IgnoreLayerCollision is a global setting that persists across scenes, so
		// quitTour restores it.
		ignoreLayerCollision();
	}

	void Update ()
	{
		// The current angles are read before simulateRotation, and checkWheelRotation then
		// compares them with the previous frame's angles.
		_currentWheelAngles = ghost_wheel_front.localEulerAngles;
		simulateRotation();
		checkWheelRotation();
	}

	void FixedUpdate ()
	{
		applyTorqueToWheels();
	}

	IEnumerator waitToShowCredit ()
	{
		yield return new WaitForSeconds(_carPathInfo.startCreditTime);
		tourCredit.show();
	}

	IEnumerator waitToExitLevel ()
	{
		// Both coroutines start at the same moment, so stopCreditTime is measured from path setup,
		// not from when the credit appears. After it elapses, the tour cleans up and loads
		// exitLevel.
		yield return new WaitForSeconds(_carPathInfo.stopCreditTime);
		quitTour();

		LoadScene.LoadLevel(exitLevel);
	}

	private void quitTour ()
	{
		restoreLayerCollision();
		removeListeners();
	}

	private void ignoreLayerCollision ()
	{
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CarAsset"), LayerMask.NameToLayer("Ground"), true);
	}

	private void restoreLayerCollision ()
	{
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CarAsset"), LayerMask.NameToLayer("Ground"), false);
	}

	private void registerListeners ()
	{
		Btn_TakePhoto.MG_TakePhotoBtn_Clicked += mg_TakePhotoBtn_Clicked;
		MG_ReplayBtn.MG_ReplayBtn_Clicked += mg_ReplayBtn_Clicked;
		MG_QuitBtn.MG_QuitBtn_Clicked += mg_QuitBtn_Clicked;
		MG_Result_ConfirmBtn.MG_Result_ConfirmBtn_Clicked += mg_ConfirmBtn_Clicked;
		LoadScene.LoadLevelStart += onLoadLevelStart;
	}

	private void removeListeners ()
	{
		Btn_TakePhoto.MG_TakePhotoBtn_Clicked -= mg_TakePhotoBtn_Clicked;
		MG_ReplayBtn.MG_ReplayBtn_Clicked -= mg_ReplayBtn_Clicked;
		MG_QuitBtn.MG_QuitBtn_Clicked -= mg_QuitBtn_Clicked;
		MG_Result_ConfirmBtn.MG_Result_ConfirmBtn_Clicked -= mg_ConfirmBtn_Clicked;
		LoadScene.LoadLevelStart -= onLoadLevelStart;
	}

	private void onLoadLevelStart ()
	{
		quitTour();
	}

	private void mg_TakePhotoBtn_Clicked ()
	{
		if (checkPhotoWithAchievement()) {
			Debug.Log("Achievement");
		}
	}

	private void mg_ReplayBtn_Clicked ()
	{
		quitTour();
	}

	private void mg_QuitBtn_Clicked ()
	{
		quitTour();
	}

	private void mg_ConfirmBtn_Clicked ()
	{
		quitTour();
	}

	private void instantiateEnv (string envID)
	{
		GameObject go = Instantiate(Resources.Load("prefab/Environment/env_" + envID)) as GameObject;
		registerSnapshotAchievementObjects(go);

		// In Commercial mode the camera is fixed to the path, so the reset button is hidden.
		if (_TourMode == TourMode.Commercial && !useEmbedMode) {
			btn_reset.SetActiveRecursively(false);
		}
	}

	private void instantiatePath (string pathID)
	{
		GameObject go;

		if (useEmbedMode) {
			go = gameObject;
		} else {
			go = Instantiate(Resources.Load("prefab/CarPath/carPath_" + pathID)) as GameObject;
		}

		if (_isBigWheel) {
			Vector3 pos = go.transform.position;
			go.transform.position = new Vector3(pos.x, pos.y + _bigWheelHeight, pos.z);
		}

		// The path object must contain these marker components, because each lookup takes its
		// transform directly.
		container_car = go.GetComponentInChildren<CarPath_CarBody>().transform;
		ghost_wheel = go.GetComponentInChildren<CarPath_CarWheelFront>().transform;
		ghost_wheel_front = go.GetComponentInChildren<CarPath_CarWheelFront_Rotation>().transform;
		ghost_wheel_back = go.GetComponentInChildren<CarPath_CarWheelBack_Rotation>().transform;

		switch (_TourMode) {
		case TourMode.Tour:
			break;
		case TourMode.Commercial:
			if (!useEmbedMode) {
				// assign camera
				if (!_isBigWheel) {
					Camera.main.transform.parent = go.GetComponentInChildren<CarPath_Cam_SmallWheel>().transform;
				} else {
					Camera.main.transform.parent = go.GetComponentInChildren<CarPath_Cam_BigWheel>().transform;
				}

				_carPathInfo = go.GetComponentInChildren<CarPathInfo>();

				Camera.main.transform.localPosition = Vector3.zero;
				Camera.main.transform.localEulerAngles = Vector3.zero;
				Camera.main.fieldOfView = _carPathInfo.cameraField;

				touchOrbit.enabled = false;

				StartCoroutine(waitToShowCredit());
				StartCoroutine(waitToExitLevel());
			}
			break;
		}
	}

	private void initWheels ()
	{
		_currentWheelAngles = ghost_wheel_front.localEulerAngles;
		_previousWheelAngles = _currentWheelAngles;
	}

	private void fetchWheelSize ()
	{
		// Wheel item index 1 counts as a big wheel; any other index leaves _isBigWheel false.
		if (mainClass.getItemIndexAt(mainClass.currentSlot, CarPartType.Wheel) == 1) {
			_isBigWheel = true;
		}
	}

	private void instantiateCar ()
	{
		if (mainClass.areAllCarSlotsEmpty()) {
			Debug.LogError("No car has been created");
			return;
		}

		CarObject co;

		if (useRandomCar) {
			int rndI = -1;

			// Draws slots in [0, ownCarSlot) until it finds a non-empty one; the loop ends only if
			// such a slot lies in that range.
			do {
				rndI = UnityEngine.Random.Range(0, mainClass.currentSaveData.ownCarSlot);
			} while (mainClass.isCarSlotEmpty(rndI));

			co = mainClass.getCarAt(rndI);
		} else {
			co = mainClass.getCurrentCar();
		}

		CarFactory.makeCarDrivable(co);

		_carControl = co.GetComponent<CarControl>();
		// The path drives the car rather than the player, so manual control, steering and wheel
		// simulation are turned off.
		_carControl.manualControl = false;
		_carControl.canSteer = false;
		_carControl.enableWheelsSimulation(false);
		_carControl.addShadow();

		_car = _carControl.carBody.transform;
		_car.parent = container_car;
		// The car keeps its world height as its local y under the container, while x and z are
		// zeroed.
		_car.localPosition = new Vector3(0f, _car.position.y, 0f);
		_car.localEulerAngles = Vector3.zero;

		_carControl.transform.parent = _car.parent;

		_wheels = _carControl.getWheelBodies();

		if (!useEmbedMode) {
			touchOrbit.target = _car;
		}
	}

	private void checkWheelRotation ()
	{
		// Uses exact equality, so the wheel counts as stopped only when its angles are identical
		// between two frames.
		if (_currentWheelAngles == _previousWheelAngles) {
			_isCarGearOff = true;
		} else {
			_isCarGearOff = false;
		}

		_previousWheelAngles = _currentWheelAngles;
	}

	private void simulateRotation ()
	{
		// The car keeps its own y and takes x, z and rotation from the container.
		_car.position = new Vector3(container_car.position.x, _car.position.y, container_car.position.z);
		_car.eulerAngles = container_car.eulerAngles;

		foreach (var wheel in _wheels) {
			// Both steerable wheel types follow the front ghost wheel, and all other types follow
			// the back ghost wheel.
			switch (wheel.wheelType) {
			case WheelType.YRotatable:
				wheel.wheelBodyTransform.eulerAngles = ghost_wheel_front.eulerAngles;
				break;
			case WheelType.YRotatablePowerProvider:
				wheel.wheelBodyTransform.eulerAngles = ghost_wheel_front.eulerAngles;
				break;
			default:
				wheel.wheelBodyTransform.eulerAngles = ghost_wheel_back.eulerAngles;
				break;
			}
		}
	}

	private void applyTorqueToWheels ()
	{
		if (!_isCarGearOff) {
			// Full maximum torque is applied whenever the ghost wheel moved in the last Update.
			_carControl.setWheelTorque(_carControl.netCarSpecModifier.maxWheelTorque);
		} else {
			_carControl.gearOff();
		}
	}

	private void registerSnapshotAchievementObjects (GameObject go)
	{
		var items = go.GetComponentsInChildren<Achievement_BeingSnapped>();
		// Only set from instantiateEnv, so in embed mode _achLength stays 0 and
		// checkPhotoWithAchievement returns false.
		_achLength = items.Length;

		_achievementItems = new List<Achievement_BeingSnapped>();

		for (int i = 0; i < _achLength; i++) {
			_achievementItems.Add(items[i]);
		}
	}

	public bool checkPhotoWithAchievement ()
	{
		// Returns true as soon as any registered item reports isInCamera.
		for (int i = 0; i < _achLength; i++) {
			if (_achievementItems[i].isInCamera) {
				return true;
			}
		}

		return false;
	}
}
