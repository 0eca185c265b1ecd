/*
 * Starts a cut scene by queuing the clips named "0" to "7" on the first child Animation, each
 * following the last with no blend. CutSceneTransition holds a fade pair's timing. For a
 * transition with fading on, two timers run from the same moment, and each fires a 0.2-second
 * LoadScene fade and raises its static event.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Serializable, so the transitions array can be edited in the inspector.
/// </summary>
[System.Serializable]
public class CutSceneTransition{
	public string name;
	public float fadeInTime;
	public float fadeOutTime;
	public bool useFading = true;
}

public class CutSceneControl : MonoBehaviour {

	public CutSceneTransition[] transitions;
	
	public delegate void CutSceneControl_EventHandler();
	public static event CutSceneControl_EventHandler CutSceneControl_OnFadeInStart;
	public static event CutSceneControl_EventHandler CutSceneControl_OnFadeOutStart;
	
	// Use this for initialization
	private void Start () {
		var anim = gameObject.GetComponentInChildren<Animation>();
		anim.CrossFadeQueued("0", 0);
		anim.CrossFadeQueued("1", 0);
		anim.CrossFadeQueued("2", 0);
		anim.CrossFadeQueued("3", 0);
		anim.CrossFadeQueued("4", 0);
		anim.CrossFadeQueued("5", 0);
		anim.CrossFadeQueued("6", 0);
		anim.CrossFadeQueued("7", 0);
	}
	
	private void proceedTransition(CutSceneTransition cst){
		if(cst.useFading){	
			StartCoroutine(fade(true,cst.fadeInTime));
			StartCoroutine(fade(false,cst.fadeOutTime));
		}
	}
	
	/// <summary>
	/// Both timers start together, so fadeOutTime counts from the call, not from the fade-in. With
	/// fadeIn 1 and fadeOut 3, the fade-in starts at 1 s and the fade-out at 3 s.
	/// </summary>
	private IEnumerator fade(bool fadeIn, float time){
		yield return new WaitForSeconds(time);
		if(fadeIn){
			LoadScene.FadeInTransition(0.2f);
			if(CutSceneControl_OnFadeInStart != null){
				CutSceneControl_OnFadeInStart();
			}
		}else{
			LoadScene.FadeOutTransition(0.2f);
			if(CutSceneControl_OnFadeOutStart != null){
				CutSceneControl_OnFadeOutStart();
			}
		}
	}
}
