/*
 * Drives a timing gauge. startSession sweeps the needle linearly from the first section angle to
 * the last and back again, and raises the static MeterSessionComplete when it returns.
 * endSessionNow cuts the forward sweep short and sends the needle back at a fixed speed.
 * checkMeterSection reports the needle's section and flashes that section's particle indicator.
 * All rotation tweens share one hash, so a key set by one call stays for the next.
 */
using UnityEngine;
using System.Collections;

public class SP_Meter : MonoBehaviour {

	public Transform meterNeedle;
	public Transform meterNeedlePoint;
	public ParticleEmitter[] indicators;
	
	public float meterMinRotateSpeed;
	public float meterMaxRotateSpeed;
	
	public int meterMinOKSection;
	public int meterMaxOKSection;
	public int meterNumSections;
	
	public float[] meterSectionAngles;
	public float[] meterSectionAwards;
	
	public float maxRotateTime;
	public float minRotateTime;
	public float rotateTimeCoef;
	
	public GameObject[] shakeObjects;
	
	public Vector3 indicatorOffset = new Vector3(0,0,-0.1f);
	
	/// <summary>
	/// Start must run before startSession, because it sets the local-space, linear-ease and
	/// callback-target keys that every later sweep reuses.
	/// </summary>
	private Hashtable _rotateHash = new Hashtable();
	private Hashtable _shakeHash = new Hashtable();
	
	public delegate void MeterEventHandler();
	public static event MeterEventHandler MeterSessionComplete;
	
	private void Start(){
		_rotateHash["islocal"] = true;
		_rotateHash["easeType"] = iTween.EaseType.linear;
		_rotateHash["oncompletetarget"] = gameObject;
	}
	
	// return position of needle. If not on a known point, return -1.
	public int checkMeterSection(){
		// This scans from the highest start angle downward and takes the first angle the needle's
		// z meets or passes. With angles [0,30,60] and z of 45, index 1 matches and the method
		// returns 2. Sections are 1-based, and -1 means z is below every angle.
		for(var sectionIndex=meterSectionAngles.Length-1; sectionIndex>=0; sectionIndex--){
			if(meterNeedle.localEulerAngles.z >= meterSectionAngles[sectionIndex]){
				indicators[sectionIndex].transform.position = meterNeedlePoint.position + indicatorOffset;
				indicators[sectionIndex].Emit();
				return sectionIndex+1;
			}
		}
		return -1;
	}
	
	public int isInOKSection(){
		var mSection = checkMeterSection();
		if(mSection >= meterMinOKSection && mSection <= meterMaxOKSection){
			return mSection;
		}
		return -1;
	}
	
	public void shakeMeter(float amount, float time){
		_shakeHash["x"] = _shakeHash["z"] = _shakeHash["y"] = amount;
		_shakeHash["time"] = time;
		foreach(GameObject go in shakeObjects){
			iTween.ShakePosition(go,_shakeHash);
		}
	}
	
	/// <summary>
	/// This expects the 1-based section from checkMeterSection. Section 1 maps to
	/// meterSectionAwards[0].
	/// </summary>
	public float getSectionAward(int section){
		return meterSectionAwards[section-1];
	}
	
	public void startSession(){
		_rotateHash["z"] = (meterSectionAngles[meterSectionAngles.Length-1] - meterSectionAngles[0]);
		_rotateHash["oncomplete"] = "onFullHalfSessionComplete";
		// This interpolates from maxRotateTime at coef 0 to minRotateTime at coef 1. With max 2,
		// min 1 and coef 0.5, the sweep takes 1.5 seconds.
		_rotateHash["time"] = (maxRotateTime + (minRotateTime - maxRotateTime) * rotateTimeCoef);
		_rotateHash["delay"] = 0;
		// endSessionNow leaves "speed" in the shared hash. Removing it lets this sweep run on its
		// time again.
		_rotateHash.Remove("speed");
		iTween.RotateAdd(meterNeedle.gameObject,_rotateHash);
	}
	
	public void endSessionNow(float delay){
		iTween.Stop(meterNeedle.gameObject);
		_rotateHash["speed"] = 700f;
		startSecondHalfSession(delay);
	}
	
	private void onFullHalfSessionComplete(){
		startSecondHalfSession(0);
	}
	
	private void startSecondHalfSession(float delay){
		_rotateHash["delay"] = delay;
		// The return angle is measured from wherever the needle stopped, so an early stop still
		// ends at the first section angle.
		_rotateHash["z"] = meterSectionAngles[0] - meterNeedle.transform.localEulerAngles.z;
		_rotateHash["oncomplete"] = "onWholeSessionComplete";
		iTween.RotateAdd(meterNeedle.gameObject,_rotateHash);
	}
	
	private void onWholeSessionComplete(){
		if(MeterSessionComplete != null){
			MeterSessionComplete();
		}
	}
}
