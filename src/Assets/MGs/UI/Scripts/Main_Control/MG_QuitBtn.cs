/*
 * Quits to the scene named by toLevel. It first notifies MG_QuitBtn_Clicked subscribers, then
 * restores normal time, stops all iTween animations and loads the scene.
 */
using UnityEngine;

public class MG_QuitBtn : MonoBehaviour {
	
	private bool bClick = false;
	
	public string toLevel = "FreeModeSelection";
	
	public delegate void MG_QuitBtn_EventHandler();
	
	public static event MG_QuitBtn_EventHandler MG_QuitBtn_Clicked;
	
	void FingerEnd(FingerTouch fingerTouch)
	{
		if(!UnityEngine.Application.isEditor)
		{	
			quit();
		}
	}
	
	void OnMouseUp()
	{
		quit();
	}
	
	private void quit()
	{
		// bClick is never cleared, so each instance handles only its first release.
		if(!bClick)
		{
			bClick = true;
			
			if(MG_QuitBtn_Clicked != null)
			{
				MG_QuitBtn_Clicked();
			}

			Time.timeScale = 1;
			iTween.Stop();
			LoadScene.LoadLevel(toLevel);
		}
	}
}
