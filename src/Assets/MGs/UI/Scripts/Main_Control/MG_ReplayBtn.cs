/*
 * Restarts the current scene on release. It notifies MG_ReplayBtn_Clicked subscribers, sets
 * Time.timeScale back to 1 so a paused game runs again, stops iTween animations and reloads the
 * loaded level by its name.
 */
using UnityEngine;

public class MG_ReplayBtn : MonoBehaviour {
	
	public delegate void MG_ReplayBtn_EventHandler();
	
	public static event MG_ReplayBtn_EventHandler MG_ReplayBtn_Clicked;
	
	void FingerEnd(FingerTouch fingerTouch)
	{
		if(!UnityEngine.Application.isEditor)
		{	
			replay();
		}
	}
	
	void OnMouseUp()
	{
		replay();
	}
	
	private void replay()
	{
		if(MG_ReplayBtn_Clicked != null)
		{
			MG_ReplayBtn_Clicked();
		}
		
		Time.timeScale = 1;
		iTween.Stop();
		LoadScene.LoadLevel(Application.loadedLevelName);
	}
}
