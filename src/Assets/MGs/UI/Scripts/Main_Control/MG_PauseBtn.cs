/*
 * Toggles pause on release. If anything subscribes to the static MG_PauseBtn_Clicked event, the
 * click is only forwarded to it. Otherwise the button flips isPaused, sets Time.timeScale to 0 or
 * 1, and shows or hides the pause menu.
 */
using UnityEngine;

public class MG_PauseBtn : MonoBehaviour {
	
	public GameObject pauseMenu;
	public GameObject optionMenu;
	public bool isPaused = false;
	
	public delegate void MG_PauseBtn_EventHandler();
	
	public static event MG_PauseBtn_EventHandler MG_PauseBtn_Clicked;
	
	void FingerEnd(FingerTouch fingerTouch)
	{
		if(!UnityEngine.Application.isEditor)
		{	
			togglePause();
		}
	}
	
	void OnMouseUp()
	{
		togglePause();
	}
	
	public void togglePause()
	{
		if(MG_PauseBtn_Clicked == null)
		{
			isPaused = !isPaused;
			
			if(isPaused)
			{
				Time.timeScale = 0;
			}
			else
			{
				Time.timeScale = 1;
			}
			pauseMenu.SetActiveRecursively(isPaused);
			
			// The option menu is hidden both on pausing and on resuming, and only if one is
			// linked.
			if(optionMenu != null)
				optionMenu.SetActiveRecursively(false);
		}
		else
		{
			MG_PauseBtn_Clicked();
		}
	}
}
