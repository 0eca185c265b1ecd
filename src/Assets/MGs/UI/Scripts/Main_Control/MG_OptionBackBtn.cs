/*
 * Returns from the options panel to the main pause panel by showing one panel and hiding the
 * other. It then resets controls on whichever game scene is linked. If an object tagged
 * fingerManager carries a FingerManager, it also turns off that manager's first-hit-only check.
 */
using UnityEngine;

public class MG_OptionBackBtn : MonoBehaviour {
	
	public GameObject pauseMainPanel;
	public GameObject pauseOptionPanel;
	public FreeDrive_GameScene gameScene;
	public Racing_GameScene racingGameScene;
	
	void FingerEnd(FingerTouch fingerTouch)
	{
		if(!UnityEngine.Application.isEditor)
		{
			goToPausePanel();
		}
	}
	
	void OnMouseUp()
	{
		goToPausePanel();
	}
	
	public void goToPausePanel()
	{
		pauseMainPanel.SetActiveRecursively(true);
		pauseOptionPanel.SetActiveRecursively(false);
		
		// Only one scene is reset; if both are linked, the free-drive scene takes precedence.
		if(gameScene != null)
		{
			gameScene.resetControl();
		}
		
		else if(racingGameScene != null)
		{
			racingGameScene.resetControl();
		}

		GameObject fingerManagerObject = GameObject.FindWithTag("fingerManager");
		FingerManager fingerManager = fingerManagerObject != null ? fingerManagerObject.GetComponent<FingerManager>() : null;

		if(fingerManager != null)
		{
			Debug.Log("checkFirstHitOnly = false");
			fingerManager.checkFirstHitOnly = false;
		}
	}
}
