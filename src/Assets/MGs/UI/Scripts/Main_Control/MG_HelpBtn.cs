/*
 * Raises the static MG_HelpBtn_Clicked event when released by mouse or, outside the editor, by
 * finger. With no subscribers, a click does nothing.
 */
using UnityEngine;

public class MG_HelpBtn : MonoBehaviour {
	
	public delegate void MG_HelpBtn_EventHandler();
	
	public static event MG_HelpBtn_EventHandler MG_HelpBtn_Clicked;
	
	void FingerEnd(FingerTouch fingerTouch)
	{
		if(!UnityEngine.Application.isEditor)
		{	
			goToHelp();
		}
	}
	
	void OnMouseUp()
	{
		goToHelp();
	}
	
	public void goToHelp()
	{
		if(MG_HelpBtn_Clicked != null)
		{
			MG_HelpBtn_Clicked();
		}
	}
}
