/*
 * When a collider on the "body" layer enters this trigger, it fades in the race scene's white
 * screen.
 */
using UnityEngine;

public class LeaveTrackDetector : MonoBehaviour {

	void OnTriggerEnter(Collider c) {
		if(c.gameObject.layer == LayerMask.NameToLayer("body")) {
			Racing_GameScene.Instance.whiteScreen.fadeIn();
		}
	}
}
