/*
 * Plays the clips named by animationClipPrefix plus 0 up to numClips-1 back to back on one
 * Animation. When the last clip finishes, it either queues the whole set again or stops and raises
 * a completion event. Start begins playback if playAtWake is set, and Update watches the last clip
 * to tell when a pass has ended.
 */
using UnityEngine;

public class AnimationLoop : MonoBehaviour {
	
	public Animation loopingAnimation;
	public int numClips;
	
	private string _lastClipName;
	
	public bool playAtWake = true;
	public bool loop = true;
	
	public string animationClipPrefix = string.Empty;
	
	private bool _reachedLastClip = false;
	
	/// <summary>
	/// The events are static, so a handler hears start and completion from every AnimationLoop in
	/// the scene.
	/// </summary>
	public delegate void AnimationLoop_EventHandler();
	public static event AnimationLoop_EventHandler AnimationLoop_onAnimationStart;
	public static event AnimationLoop_EventHandler AnimationLoop_onAllAnimationsComplete;
	
	// Use this for initialization
	private void Start () {
		// For example, prefix "run" with numClips 4 gives "run3", the clip Update watches.
		_lastClipName = animationClipPrefix + (numClips-1);
		if(playAtWake){
			startAnimations();
		}
	}
	
	private void playAnimationQueue(){
		for(var a=0; a<numClips;a++){
			loopingAnimation.CrossFadeQueued(animationClipPrefix + a,0.0f);
		}
	}
	
	private void stopAnimation(){
		loopingAnimation.Stop();
		if(AnimationLoop_onAllAnimationsComplete!=null){
			AnimationLoop_onAllAnimationsComplete();
		}
	}
	
	private void startAnimations(){
		loopingAnimation.Stop();
		playAnimationQueue();
		_reachedLastClip = false;
		if(AnimationLoop_onAnimationStart!=null){
			AnimationLoop_onAnimationStart();
		}
	}
	
	// Update is called once per frame
	private void Update () {
		// This works in two phases. The flag stays false until the last clip is seen playing, and
		// after that the first frame where it is not playing ends the pass. Without the flag, the
		// frames before the last clip starts would already look finished.
		if(_reachedLastClip){
			if(!loopingAnimation.IsPlaying(_lastClipName)){
				if(loop){
					startAnimations();
				}else{
					stopAnimation();
				}
			}
		}else{
			if(loopingAnimation.IsPlaying(_lastClipName)){
				_reachedLastClip = true;
			}
		}
	}
}
