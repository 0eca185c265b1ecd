/*
 * Wraps iTween shake and fade tweens on this object, each lasting duration seconds. Fade settings
 * are built once in Start, and shake settings on each call, with the same amplitude on all three
 * axes. When a tween ends, iTween calls finishAnimation, which passes this component to
 * callBackObject's own finishAnimation.
 */
using UnityEngine;
using System.Collections;

public class GUI3DAnimation : MonoBehaviour 
{
	public float duration;
	public GameObject callBackObject;
	
	public float shakeAmp = 3;
	
	Hashtable _shakeHash = new Hashtable();
	Hashtable _fadeInHash = new Hashtable();
	Hashtable _fadeOutHash = new Hashtable();
	
	void Start () 
	{	
		_fadeInHash = iTween.Hash("from", 0, "to", 1, "time", duration, "oncomplete", "finishAnimation");
		_fadeOutHash = iTween.Hash("from", 1, "to", 0, "delay", 0.1, "time", duration, "oncomplete", "finishAnimation");
	}
	
	public void startShake()
	{
		_shakeHash["x"] = _shakeHash["z"] = _shakeHash["y"] = shakeAmp;
		_shakeHash["time"] = duration;
		_shakeHash["oncomplete"] = "finishAnimation";
		
		iTween.ShakePosition(gameObject, _shakeHash);
	}
	
	public void fadeIn()
	{
		iTween.FadeTo(gameObject, _fadeInHash);
	}
	
	public void fadeOut()
	{
		iTween.FadeTo(gameObject, _fadeOutHash);
	}
	
	void finishAnimation()
	{
		if(callBackObject != null)
			callBackObject.SendMessage("finishAnimation", this, SendMessageOptions.DontRequireReceiver);
	}
}
