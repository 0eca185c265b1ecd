/*
 * Turbo button with a cooldown. A touch raises MG_TurboBtn_Clicked only after turboTriggerInterval
 * seconds have passed since the last turbo, or since Start, and then restarts the wait. Update
 * raises a mask toward maskY_fullTurbo as the cooldown runs and shakes the button once when turbo
 * becomes ready.
 */
using UnityEngine;
using System.Collections;

public class MG_TurboBtn : MonoBehaviour {
	public delegate void MG_TurboBtn_EventHandler();
	public static event MG_TurboBtn_EventHandler MG_TurboBtn_Clicked;
	public float turboTriggerInterval = 5;
	
	public Transform turboBtnMask;
	public float maskY_fullTurbo = 0.98f;
	private float _nextTurboTime;
	private bool _turboReady = false;
	
	private Hashtable _shakeHash = new Hashtable();
	
	private Vector3 _originalScale;
	
	void Start() {
		_originalScale = transform.localScale;
		
		// Shakes the scale by half a unit on x and y for 5 seconds.
		_shakeHash = iTween.Hash("time",5, "amount", new Vector3(0.5f, 0.5f, 0));
		
		// The first turbo is unavailable until one interval after Start.
		_nextTurboTime = Time.time + turboTriggerInterval;
	}

	void FingerBegin(FingerTouch fingerTouch) {
		turboStart();
	}

	void turboStart() {
		if(Time.time < _nextTurboTime) return;
		
		_nextTurboTime = Time.time + turboTriggerInterval;
		
		// Reset state
		_turboReady = false;
		// Stops a ready shake and restores the cached scale, which the shake may have left
		// changed.
		iTween.Stop(gameObject);
		transform.localScale = _originalScale;
		
		// Start turbo
		if(MG_TurboBtn_Clicked != null) {
			MG_TurboBtn_Clicked();
		}
	}
	
	void Update() {
		// With an interval of 5 and 2 s left, the mask sits at (1 - 0.4) × 0.98 = 0.588. It is 0
		// right after a turbo and clamps at 0.98 once ready.
		turboBtnMask.localPosition = new Vector3(turboBtnMask.localPosition.x, Mathf.Clamp((1 - ((_nextTurboTime - Time.time)/turboTriggerInterval)) * maskY_fullTurbo, 0, maskY_fullTurbo), turboBtnMask.localPosition.z);
		
		// _turboReady makes the shake start only once per cooldown.
		if(!_turboReady && Time.time > _nextTurboTime) {
			iTween.ShakeScale(gameObject, _shakeHash);
			
			_turboReady = true;
		}
	}
}
