/*
 * Resets the car through the linked free-drive scene when released by mouse or, outside the
 * editor, by finger.
 */
using UnityEngine;

public class MG2_ResetButton : MonoBehaviour {
	
	public FreeDrive_GameScene freeDriveGameScene;
	
	void OnMouseUp()
	{
		Reset();
	}
	
	void FingerEnd(FingerTouch fingerTouch)
	{
		if(!UnityEngine.Application.isEditor)
		{
			Reset();
		}
	}
	
	void Reset()
	{
		freeDriveGameScene.resetCarPosition();
	}
}
