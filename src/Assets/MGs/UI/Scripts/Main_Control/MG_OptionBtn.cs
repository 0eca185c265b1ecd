/*
 * On release by mouse or, outside the editor, by finger, calls OptionScreenManager.GetInstance()
 * for its effect and ignores the returned value.
 */
using UnityEngine;

public class MG_OptionBtn : MonoBehaviour {
	
	public delegate void MG_OptionBtn_EventHandler();
	
	public static event MG_OptionBtn_EventHandler MG_OptionBtn_Clicked;
	
	void FingerEnd(FingerTouch fingerTouch)
	{
		if(!UnityEngine.Application.isEditor)
		{
			goToOption();
		}
	}
	
	void OnMouseUp()
	{
		goToOption();
	}
	
	public void goToOption()
	{
		OptionScreenManager.GetInstance();
	}
}
