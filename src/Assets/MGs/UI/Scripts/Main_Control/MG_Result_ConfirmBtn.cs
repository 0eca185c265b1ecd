/*
 * Confirms the result screen on release. It notifies MG_Result_ConfirmBtn_Clicked subscribers,
 * restores Time.timeScale to 1 and loads the FreeModeSelection scene, whatever the subscribers
 * did.
 */
using UnityEngine;

public class MG_Result_ConfirmBtn : MonoBehaviour {
	
	public delegate void MG_Result_ConfirmBtn_EventHandler();
	
	public static event MG_Result_ConfirmBtn_EventHandler MG_Result_ConfirmBtn_Clicked;
	
	void FingerEnd(FingerTouch fingerTouch)
	{
		if(!UnityEngine.Application.isEditor)
		{
			confirm();
		}
	}
	
	void OnMouseUp()
	{
		confirm();
	}
	
	private void confirm()
	{
		
		if(MG_Result_ConfirmBtn_Clicked != null)
		{
			MG_Result_ConfirmBtn_Clicked();
		}
			
		Time.timeScale = 1;
		LoadScene.LoadLevel("FreeModeSelection");
	}
}
