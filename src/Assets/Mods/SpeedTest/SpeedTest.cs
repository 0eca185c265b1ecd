/*
 * Runs a straight-line speed minigame. It spawns the current car on a strip of recycled road
 * pieces. Once SP_Light calls startRun, a short countdown leads into repeated meter sessions. A
 * touch while the needle sweeps forward is graded by the needle's section and adds wheel torque
 * scaled by swipe speed. Every meter session that completes uses up one boost. At zero boosts a
 * ramp and then a finish line are placed ahead. The game ends when the car crosses the finish line
 * or after a timeout, and it awards coins by distance. _state gates which touches count, and
 * static listeners are removed when a result button is pressed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpeedTest : MonoBehaviour {
	
	private static MainClass mainClass;
	public enum SpeedTestState{Start,InGoSession,InMeterReadySession,InMeterMoveForwardSession,InMeterMoveBackwardSession,PrepareJump,PrepareEnd,End};
	
	public Vector3 pt_spawnCar;
	public Vector3 pt_carCamFocus;
	
	public Transform camFocus;
	
	/// <summary>
	/// Set only through changeState. checkSwipe and the end-of-game coroutines read it to decide
	/// what a touch or timer may do.
	/// </summary>
	private SpeedTestState _state;
	
	public Transform road_container;
	public Transform p_road;
	public int numInitialRoads;
	public GameObject finishLine;
	public GameObject ramp;
	/// <summary>
	/// Holds whole metres along z from the car's start, truncated by the int cast. It feeds the
	/// distance text, road recycling and the coin reward.
	/// </summary>
	private float _distanceTravelled;
	
	public TextMesh tm_speed;
	public TextMesh tm_distance;
	public TextMesh tm_numBoostsLeft;
	private CarControl _carControl;
	private Transform _car;
	private CarObject _carObject;
	public int numBoosts;
	public SP_SpeedBar speedBar;
	public SP_Meter meter;
	private float _initialCarPosZ;
	
	private MG_Result _mgResult;
		
	public int useCarOil = 20;
	public int carDamage = 4;
	
	public GameObject gamePlayUI;
	
	public float readyToGameoverTime = 4f;
	public float readyToJumpTime = 1f;
	public float roadLength = 20f;
	
	public bool decayTorqueSpeed = true;
	public float torqueDecaySpeed =49.8f;
	
	public float strikeStartPeriod = 0.3f;  // when strike, count down to go
	public float meterSessionStartIdleTime = 0.5f;
	public float swipeWheelNeedleStayPeriod = 0.5f;
	
	public int numSwipeSpeedSample = 5;
	public float swipeSpeedComputeTime = 0.1f;
	/// <summary>
	/// This is an upper bound on the squared length of the summed swipe deltas, not on a speed.
	/// </summary>
	public float maxSqrtSpeed = 2000*1000;
	/// <summary>
	/// This is the lowest boost multiplier. The slowest swipe still yields 0.6 at the default.
	/// </summary>
	public float minSqrtSpeedToMaxAccRatio = 0.6f;
	
	// Swipe speed list
	private List<Vector2> swipeDeltaPositions = new List<Vector2>();
	
	public SP_PopUpControl sppopupcontrol;
	
	//roadstuffs
	private Vector3 _nextRoadPos = new Vector3(0,0.2f,-20);
	/// <summary>
	/// When _distanceTravelled passes this value, the oldest road piece is moved to the front.
	/// </summary>
	private float _nextReuseRoadDist = 20;
	private Queue<Transform> _reusableRoads = new Queue<Transform>();
	
	/// <summary>
	/// This is a running total of every boost's torque, and setWheelTorque receives the whole sum
	/// each time.
	/// </summary>
	private float _accumulatedTorque;
	
	/// <summary>
	/// The order matters: camFocus is parented to a bone of the car, so instantiateCar must run
	/// first. numBoosts is forced to 3 here whatever the inspector holds.
	/// </summary>
	private void Start(){
		mainClass = MainClass.sharedInstance;
        
		// Car parts pass through the ground during play. endGame and the result buttons turn
		// collision back on.
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CarAsset"),LayerMask.NameToLayer("Ground"),true);
		AudioController.StopMusic();

		instantiateRoads(3);
		instantiateCar();
		registerListeners();

		camFocus.parent = _carObject.bones[0];
		camFocus.localPosition = pt_carCamFocus;
		
		numBoosts = 3;

		tm_numBoostsLeft.text = getNumBoostLeftString();

		_mgResult = GameObject.FindWithTag("MG_Result").GetComponent<MG_Result>();
		changeState(SpeedTestState.Start);
    }
	
	private void instantiateCar(){
		_carObject = mainClass.getCurrentCar();
		_carObject.transform.position = new Vector3(0f, 1f, 0f);
		CarFactory.makeCarDrivable(_carObject);
		_carControl = _carObject.GetComponent<CarControl>();		
		_carControl.applyConstraints(RigidbodyConstraints.FreezeRotationY);
		_carControl.manualControl = false;
		_car = _carControl.carBody.transform;
		_initialCarPosZ = _car.position.z;
	}
	
	/// <summary>
	/// This lays numInitialRoads pieces back to back from _nextRoadPos. With roadLength 20 and
	/// three pieces, they sit at z -20, 0 and 20, and the next slot is 40.
	/// </summary>
	private void instantiateRoads(int f){
		for(int i=0;i<numInitialRoads;i++){
			Transform road = Instantiate(p_road, _nextRoadPos, Quaternion.identity) as Transform;
			_reusableRoads.Enqueue(road);
			_nextRoadPos = _nextRoadPos + new Vector3(0,0,roadLength);
			road.parent = road_container;
		}
	}
	
	private void registerListeners(){
		SP_Meter.MeterSessionComplete += meterSessionCompleted;
		MG_ReplayBtn.MG_ReplayBtn_Clicked += mg_ReplayBtn_Clicked;
		MG_QuitBtn.MG_QuitBtn_Clicked += mg_QuitBtn_Clicked;
		MG_Result_ConfirmBtn.MG_Result_ConfirmBtn_Clicked += mg_ConfirmBtn_Clicked;
	}
	
	private void removeListeners(){
		SP_Meter.MeterSessionComplete -= meterSessionCompleted;
		MG_ReplayBtn.MG_ReplayBtn_Clicked -= mg_ReplayBtn_Clicked;
		MG_QuitBtn.MG_QuitBtn_Clicked -= mg_QuitBtn_Clicked;
		MG_Result_ConfirmBtn.MG_Result_ConfirmBtn_Clicked -= mg_ConfirmBtn_Clicked;
	}
	
	/// <summary>
	/// This moves the oldest piece to the next slot and requeues it, so the piece count never
	/// changes. Continuing the example, once distance passes 20 the piece at -20 moves to 40 and
	/// the threshold becomes 40. updateRoads moves at most one piece per frame.
	/// </summary>
	private Transform reuseRoad(){
		Transform reuseRoadTrans = _reusableRoads.Dequeue();
		reuseRoadTrans.position = _nextRoadPos;
		_nextRoadPos = _nextRoadPos + new Vector3(0,0,roadLength);
		_nextReuseRoadDist = _nextReuseRoadDist + roadLength;
		_reusableRoads.Enqueue(reuseRoadTrans);
		return reuseRoadTrans;
	}
	
	public void startRun(){
		changeState(SpeedTestState.InGoSession);
	}
	
	/// <summary>
	/// Touches during the ready idle are ignored, because checkSwipe only grades
	/// InMeterMoveForwardSession.
	/// </summary>
	private IEnumerator startMeterSession(){
		if(numBoosts > 0){
			changeState(SpeedTestState.InMeterReadySession);
			yield return new WaitForSeconds(meterSessionStartIdleTime);
			changeState(SpeedTestState.InMeterMoveForwardSession);
			meter.startSession();
		}
	}
	
	// Update is called once per frame
	private void LateUpdate () {
		limitCarRotation();
		updateRoads();
		updateSpeedBar();
	}
	
	private void FixedUpdate(){
		updateTorque();
	}
	
	
	private void limitCarRotation(){
		// This pins the car body's world y rotation to 0 every frame.
		_car.eulerAngles = new Vector3(_car.eulerAngles.x,0,_car.eulerAngles.z);
	}
	
	private void updateRoads(){
		
		if(!_carControl){return;}
		tm_speed.text = _carControl.getSpeed().ToString();
		_distanceTravelled = (int)(_car.transform.position.z - _initialCarPosZ);
		tm_distance.text = _distanceTravelled.ToString() + " m";
		if(_distanceTravelled > _nextReuseRoadDist){
			reuseRoad();
		}
	}
	
	
	private void updateTorque(){
	}
	
	/// <summary>
	/// This maps current torque over the car's maximum, so 300 out of 600 fills the bar halfway.
	/// </summary>
	private void updateSpeedBar(){
		speedBar.updatePos(_carControl.currentWheelTorque/_carControl.netCarSpecModifier.maxWheelTorque);
	}
	
	/// <summary>
	/// Sections 1–2 grade OK, 3–5 Good and 6 Excellent with a stronger shake. Any other in-range
	/// section still boosts but shows no popup. Out of range, the needle is sent back and no torque
	/// is added. A touch during InGoSession, right after the lights, counts as the best OK section.
	/// All other states ignore touches. isInOKSection also flashes the meter's indicator.
	/// </summary>
	private void checkSwipe(){
		if(_state == SpeedTestState.InMeterMoveForwardSession && numBoosts > 0){
			Debug.Log("Swipe begins in normal section");
			var meterSection = meter.isInOKSection();
			if(meterSection != -1){
				StartCoroutine(swipeSucceeded(meterSection)); //positive swipe
				if(meterSection == 1 || meterSection == 2){
					sppopupcontrol.getOK();
					Debug.Log("OK");
				}else if(meterSection == 6){
					meter.shakeMeter(0.20f,1);
					sppopupcontrol.getExcellent();
					Debug.Log("Exellent");
				}else if(meterSection == 3 || meterSection == 4 || meterSection == 5){
					meter.shakeMeter(0.08f,0.5f);
					sppopupcontrol.getGood();
					Debug.Log("Good");
				}
				
			}else{
				swipeFailed();
				sppopupcontrol.getPoor();
				Debug.Log("Poor");
			}
		}else if(_state == SpeedTestState.InGoSession){
			Debug.Log("Swipe begins in GO section");
			StartCoroutine(swipeSucceeded(meter.meterMaxOKSection));
		}
	}
	
	/// <summary>
	/// The needle returns first, then the sample list is cleared and refilled by onTouchMoved
	/// during swipeSpeedComputeTime. The boost multiplier is the swipe value plus the section
	/// award.
	/// </summary>
	private IEnumerator swipeSucceeded(int meterSection){
		endCurrentMeterSection();
		swipeDeltaPositions = new List<Vector2>();
		yield return new WaitForSeconds(swipeSpeedComputeTime);
		StartCoroutine(accelerateCar(computeAverageSwipeSpeed() + meter.getSectionAward(meterSection)));
	}
	
	private void swipeFailed(){
		endCurrentMeterSection();
	}
	
	private void updateSwipeDeltaPositions(UITouch touch){
		if(swipeDeltaPositions.Count > numSwipeSpeedSample){
			swipeDeltaPositions.RemoveAt(0);
		}
		swipeDeltaPositions.Add(touch.deltaPosition);
	}
	
	/// <summary>
	/// This sums the deltas rather than averaging them, clamps the squared length, and maps it into
	/// [minSqrtSpeedToMaxAccRatio, 1]. For example, a sum of (600,800) gives 1,000,000, half of the
	/// 2,000,000 cap, and 0.5×0.4+0.6 = 0.8. An empty list gives 0.6.
	/// </summary>
	private float computeAverageSwipeSpeed(){
		Vector2 totalDelta = Vector2.zero;
		for(var i=0; i<swipeDeltaPositions.Count; i++){
			totalDelta += swipeDeltaPositions[i];
		}
		
		return Mathf.Clamp(totalDelta.SqrMagnitude(),0,maxSqrtSpeed)/(maxSqrtSpeed) * (1 - minSqrtSpeedToMaxAccRatio) + minSqrtSpeedToMaxAccRatio;
	}
	
	private IEnumerator accelerateCar(float multiplyer){
		// The per-boost share uses the boosts still left, so later boosts add more. With a maximum
		// of 600 and a multiplier of 0.8, three boosts left adds 160, and one boost left adds 480.
		_accumulatedTorque = _accumulatedTorque + (multiplyer * (_carControl.netCarSpecModifier.maxWheelTorque/numBoosts));
		_carControl.setWheelTorque(_accumulatedTorque);
		// decayTorqueSpeed stays false for exactly one frame.
		decayTorqueSpeed = false;
		yield return null;
		decayTorqueSpeed = true;
	}
	
	/// <summary>
	/// This acts only during the forward sweep. After the needle swings back, MeterSessionComplete
	/// uses up a boost, so a failed touch costs one too. An untouched full sweep also costs one
	/// when it returns.
	/// </summary>
	private void endCurrentMeterSection(){
		if(_state == SpeedTestState.InMeterMoveForwardSession){
			meter.endSessionNow(swipeWheelNeedleStayPeriod);
			changeState(SpeedTestState.InMeterMoveBackwardSession);			
		}
	}
	
	private void updateNumSessionsLeft(int addBy){
		numBoosts += addBy;
		tm_numBoostsLeft.text = getNumBoostLeftString();
		checkGameEnd();
	}
	
	
	private void checkGameEnd(){
		if( numBoosts <= 0 ){
			StartCoroutine(prepareJump());
		}else{
			StartCoroutine(startMeterSession());
		}
	}
	
	/// <summary>
	/// The guard keeps a late call from moving the game back out of its ending states. The ramp
	/// takes the next road slot by recycling the oldest piece.
	/// </summary>
	private IEnumerator prepareJump(){
		if(_state == SpeedTestState.End || _state == SpeedTestState.PrepareEnd){
			yield break;
		}
		changeState(SpeedTestState.PrepareJump);
		
		yield return new WaitForSeconds(readyToJumpTime);
		ramp.SetActiveRecursively(true);
		ramp.transform.position = reuseRoad().position + new Vector3(0f,0f,0);
		
		yield return new WaitForSeconds(3);
		StartCoroutine(prepareGameEnd());
	}
	
	/// <summary>
	/// The finish line sits 0.2 above the recycled piece.
	/// </summary>
	private IEnumerator prepareGameEnd(){
		if(_state == SpeedTestState.End || _state == SpeedTestState.PrepareEnd){
			yield break;
		}
		changeState(SpeedTestState.PrepareEnd);
		
		yield return new WaitForSeconds(readyToGameoverTime);
		finishLine.SetActiveRecursively(true);
		finishLine.transform.position = reuseRoad().position + new Vector3(0f,0.2f,0);
		
		yield return new WaitForSeconds(3);		
		//End game if the car did not step foot at finish line after ramp is prepared for 3 second.
		StartCoroutine(endGame());
	}
	
	/// <summary>
	/// The guard makes the finish-line trigger and the timeout end the game only once. Coins are
	/// round(distance × 0.05), so 243 m gives 12, and experience equals coins.
	/// </summary>
	private IEnumerator endGame(){
		if(_state == SpeedTestState.End){
			yield break;
		}
		Debug.Log("End game");
		changeState(SpeedTestState.End);
		
		sppopupcontrol.enablefinishedGame();
		yield return new WaitForSeconds(3);
		sppopupcontrol.disablefinishedGame();
		
		gamePlayUI.SetActiveRecursively(false);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CarAsset"),LayerMask.NameToLayer("Ground"),false);
		
		var gainCoin = (int)Mathf.Round(_distanceTravelled*0.05f);
		var gainExp = gainCoin;
		_mgResult.activate(new MinigameAward(gainCoin, gainExp), new MinigameTradeoff(useCarOil,carDamage));
    }
	
	/// <summary>
	/// Every result button restores collision and unsubscribes. Static events keep their delegates
	/// after this object is gone.
	/// </summary>
	private void mg_ReplayBtn_Clicked(){
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CarAsset"),LayerMask.NameToLayer("Ground"),false);
		removeListeners();
    }
	
	private void mg_QuitBtn_Clicked(){
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CarAsset"),LayerMask.NameToLayer("Ground"),false);
		removeListeners();
    }
	
	private void mg_ConfirmBtn_Clicked(){
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CarAsset"),LayerMask.NameToLayer("Ground"),false);
		removeListeners();
	}
	
	private void meterSessionCompleted(){
		updateNumSessionsLeft(-1);
	}
	
	
	/// <summary>
	/// This pads to two digits, so 3 shows as "03".
	/// </summary>
	private string getNumBoostLeftString(){
		if(numBoosts<10){ return "0" + numBoosts;}
		return "" + numBoosts;
	}
	
	
	private void changeState(SpeedTestState s){
		switch(s){
		// Entering InGoSession also starts the countdown to the first meter session.
		case SpeedTestState.InGoSession: StartCoroutine(countDownToMeterSessionState());break;
		}
		_state = s;
		
		Debug.Log("ChangeState: " + s);
	}
	
	
	private IEnumerator countDownToMeterSessionState(){
		yield return new WaitForSeconds(strikeStartPeriod);
		StartCoroutine(startMeterSession());
	}
	
	
	// ============= player input ==============
	public void onTouchBegan(UITouch touch){
		checkSwipe();
	}
	
	public void onTouchMoved(UITouch touch){
		updateSwipeDeltaPositions(touch);
	}
	
	public void onTouchEnded(UITouch touch){
		
	}
	
	public void onTouchCanceled(UITouch touch){
		
	}
	
	public void onVechicleEntersFinishLine(){
		// This ends the game early only while the finish line is out, in PrepareEnd.
		if(_state == SpeedTestState.PrepareEnd && _state != SpeedTestState.End){
			StartCoroutine(endGame());
		}
	}
}
