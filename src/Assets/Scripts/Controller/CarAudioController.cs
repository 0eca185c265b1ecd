/*
 * Drives a car's engine and skid loops from the speed it is fed. The init coroutine creates two
 * audio source controllers under the car and seeds the pitch fields. After that,
 * updateCurrentSpeed sets the volume and target pitch and shifts the gear count, and Update moves
 * the real pitch toward its target each frame. A gear-up starts a fixed-rate pitch drop that stops
 * the smooth easing until the target is reached. Every path does nothing outside the "MG_3" scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CarAudioController : MonoBehaviour {			
	public EngineType engineType;
	public CarEffectData carAudioData;
	public bool isCustomValue;
	public float minPitch;
	public float maxPitch;
	
	private int currentGears;				
	private float currentVolume;			
	private float currentPitch;				
							
	private float gearRatio;				
	private float pitchRange;				
	private float pitchRatio;				
	private float pitchPerPower;			
	private float pitchPerSpeed;			
	private float currentSpeed; 			
	
	private bool _isTweeningPitchUp;
	private bool _isTweeningPitchDown;
	private float _pitchTweenTarget;
	private float _targetPitch;
	
	private AudioSourceController _engineASController;
	private AudioSourceController _skidASController;

	private string carGearUpAudioPath = "sfx/Car/CreateACar3D_race_v1.1";
	private string carGearOffAudioPath = "sfx/Car/CreateACar3D_race_v1.1";
	private string ascPath = "prefab/audio/AudioSourceControl";

    public int maxNumGears = 6; //Number of max gears per car				
    public int maxGearSpeed = 240;			//Maximum speed of the car			
    public int maxVolumeSpeed = 150;
    public int gearUpSpeed = 30; 			
	
	//******************************//
	// Init the data
	//  
	//******************************//
	public IEnumerator init(){
		if(Application.loadedLevelName == "MG_3") {
			currentVolume = 0;
			
			// When isCustomValue is false, engine types 0, 1 and 2 all get a pitch range of 0.3 to
			// 1. Any other type keeps the values set in the inspector.
			if(!isCustomValue) {
				// Number of engine types //
				for (int n =0; n < 3; n++) {
					if (engineType == (EngineType)n) {
						minPitch = 0.3f;
						maxPitch = 1f;
					}
				}
			}
				
			carAudioData = GameObject.Find("CarEffectData").GetComponent<CarEffectData>();
			
			GameObject asc;

			asc = (GameObject) Object.Instantiate(Resources.Load(ascPath));
			asc.transform.position = this.transform.position;
			asc.transform.parent = this.transform;
			_skidASController = asc.GetComponentInChildren<AudioSourceController>();
			_skidASController.audioSource = _skidASController.gameObject.GetComponent<AudioSource>();
			_skidASController.setClip(carAudioData.skidSound);
			_skidASController.setLoop(true);
			_skidASController.setVolume(0.7f);

			asc = (GameObject) Object.Instantiate(Resources.Load(ascPath));
			asc.transform.position = this.transform.position;
			asc.transform.parent = this.transform;
			_engineASController = asc.GetComponentInChildren<AudioSourceController>();
			_engineASController.audioSource = _engineASController.gameObject.GetComponent<AudioSource>();
			_engineASController.setClip(carAudioData.engineSound);
			_engineASController.setLoop(true);
			_engineASController.setPitch(minPitch);
			
			// The source starts at minPitch, but the current pitch is set to maxPitch. The first
			// Update frames therefore ease the pitch down to the target for speed 0.
			_targetPitch = currentPitch = maxPitch;
			
			computePitchRange();
			// Reads pitchRange, so it has to run after computePitchRange.
			computePitchPerSpeed();
			updateTargetPitch();
			
			yield return new WaitForSeconds(0.5f);
			AudioController.PlayMusic(_engineASController.audioSource, _engineASController.audioSource.clip);
		}
	}
	
	public void setEngineVolume(float f){
		// The setters and skid calls do nothing until init has created their controller.
		if(_engineASController) {
			_engineASController.setVolume(f);
		}
	}
	
	public void setSkidVolume(float f) {
		if(_skidASController) {
			_skidASController.setVolume(f);
		}
	}
	
	public void playSkidSound() {
		if(_skidASController) {
			AudioController.PlayMusic(_skidASController.audioSource, _skidASController.audioSource.clip);
		}
	}
	
	public void stopSkidSound(){
		if(_skidASController) {
			AudioController.StopMusic(_skidASController.audioSource);
		}
	}
	
	//******************************//
	// Update the playback pitch, based on Speed
	//  
	//******************************//
	public void Update() {	
		// Needs init to have run, because _engineASController is used here with no null check.
		if( Application.loadedLevelName == "MG_3") {
			if(_isTweeningPitchUp){
				// The gear-change drop moves the pitch at a fixed 0.25 per second. For example,
				// going from 0.9 to 0.62 takes about 1.1 s.
				if(currentPitch <= _pitchTweenTarget){
					
					currentPitch += (Time.deltaTime* 0.25f);
					if(currentPitch >= _pitchTweenTarget){
						currentPitch = _pitchTweenTarget;
						_isTweeningPitchUp = false;
					}
				}
				
			}
			else if(_isTweeningPitchDown) {
				if(currentPitch >= _pitchTweenTarget){
					
					currentPitch -= (Time.deltaTime* 0.25f);
					if(currentPitch <= _pitchTweenTarget){
						currentPitch = _pitchTweenTarget;
						_isTweeningPitchDown = false;
					}
				}
			}
			
			// Exponential easing toward the speed-based target, used only when no fixed-rate move
			// is running.
			if(!_isTweeningPitchUp && !_isTweeningPitchDown) {
				currentPitch = Mathf.Lerp(currentPitch, _targetPitch, Time.deltaTime * 3.0f);
			}
			
			_engineASController.setPitch(currentPitch);
			
		}
	}

	//***********************************************//
	//    Detect and update the speed 
	//***********************************************//
	public void updateCurrentSpeed(float _currentSpeed) { 
		
		if(Application.loadedLevelName == "MG_3") {			
			// Speed is capped at maxGearSpeed. The previous value decides the direction: a drop
			// calls speedDown, a rise calls speedUp, and an equal value changes no pitch or gear.
			if( _currentSpeed >= maxGearSpeed) {
				_currentSpeed = maxGearSpeed;
			}
			
			float _previousSpeed = currentSpeed;
			currentSpeed = _currentSpeed;
			if(_previousSpeed > _currentSpeed){
				speedDown();
			}
			else if(_previousSpeed != _currentSpeed){
				speedUp();
			}
					
	
			//Linear scaling for volume value
			currentVolume = Mathf.Clamp(currentSpeed / maxVolumeSpeed,0f, 0.3f) + 0.7f;
			_engineASController.setVolume(currentVolume);
		}
	}
	
	public void speedUp(){
		if(currentSpeed > maxGearSpeed) {
			currentSpeed = maxGearSpeed;
		}
		updateTargetPitch();
	}
	
	public void speedDown(){
		// This clamp to zero only runs on a falling speed.
		if(currentSpeed < 0) {
			currentSpeed = 0;
		}
		decreasePitch();
	}
	
	//***********************************************//
	//    Pitch
	//***********************************************//
	public void computePitchPerSpeed(){				
		pitchPerSpeed = pitchRange / maxGearSpeed;
	}
	
	public void computePitchRange(){
		pitchRange = maxPitch - minPitch;
	}
	
	public void updateTargetPitch(){
		// With min 0.3, max 1 and maxGearSpeed 240: speed 120 gives 0.5 × 1 + 0.3 = 0.8, and speed
		// 240 gives 1.3, clamped to 1. Every target change is followed by a gear check.
		_targetPitch = (currentSpeed / maxGearSpeed) * maxPitch + minPitch;
		_targetPitch = Mathf.Clamp(_targetPitch, minPitch, maxPitch);
		checkGear();
	}
	
	public void decreasePitch(){
		updateTargetPitch();
	}
	
	//***********************************************//
	//    Gear
	//***********************************************//
	public void checkGear(){
		// Gears are bands of gearUpSpeed. With 30, gear 0 shifts up at any speed above 0, and gear
		// 2 shifts down below 30. Each call moves the gear by at most one, so a large jump in
		// speed takes several updates.
		if(currentSpeed > currentGears * gearUpSpeed){
			gearUp();
		}
		else if(currentSpeed < (currentGears -1) * gearUpSpeed){
			gearDown();
		}
	}
	
	private void gearUp() {
		if(currentGears < maxNumGears) {
			
			setGearUpPitchSettings();
			currentVolume = 0.8f;
			currentGears ++;
		}
	}
	private void setGearUpPitchSettings() {
		// The drop is 40% of the pitch range below the current pitch, with a floor of 0.3. For
		// example, 0.9 − 0.7 × 0.4 = 0.62.
		float tweenTo = (currentPitch - pitchRange * 0.4f);
		_pitchTweenTarget = tweenTo < 0.3f ? 0.3f : tweenTo;
		_isTweeningPitchDown = true;
	}
	
	private void gearDown(){
		currentGears --;
		// Keeps the gear count from going below zero.
		if(currentGears < 0){
			currentGears = 0;
		}
	}
	
	private void setGearDownPitchSettings() {
		
	}
	
}
