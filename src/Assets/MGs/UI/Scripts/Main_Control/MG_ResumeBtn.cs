/*
 * Resumes by calling togglePause on the linked pause button, so it does exactly what pressing
 * pause again would do.
 */
using UnityEngine;

public class MG_ResumeBtn : MonoBehaviour {
	
	public MG_PauseBtn pauseBtn;
	
	void FingerEnd(FingerTouch fingerTouch)
	{
		if(!UnityEngine.Application.isEditor)
		{
			resume();
		}
	}
	
	void OnMouseUp()
	{
		resume();
	}
	
	private void resume()
	{
		pauseBtn.togglePause();
	}
}
