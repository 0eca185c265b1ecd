/*
 * Handles taps on a 3D control-mode button. Touch release and mouse release both lead to toScene.
 * toScene always stores the button's control mode first. If any code has subscribed to the static
 * ControlSelectBtn_Click event, toScene only raises that event. Otherwise it navigates: it loads
 * the configured scene, or else returns to the pause panel, and then triggers the option screen
 * button.
 */
using UnityEngine;

public class ControlSelectBtn_3D : MonoBehaviour 
{
	public delegate void ControlSelectBtn_EventHandler();	
	public static event ControlSelectBtn_EventHandler ControlSelectBtn_Click;
	
	public OptionScreen_Btn btn_optionScreen;
	public MG_OptionBackBtn optionBackBtn;
	public string sceneName;
	public CarControlMode carControlMode;
	
	private void FingerEnd(FingerTouch fingerTouch)
	{
		toScene();
	}
	
	void OnMouseUp()
	{
        toScene();
		
	}
    
    /// <summary>
    /// The mode is saved before either branch runs, so listeners and any scene that loads next
    /// already see the new setting.
    /// </summary>
    private void toScene()
    {
    	CarControlSetting.SetControlMode(carControlMode);
    	
    	if(ControlSelectBtn_Click == null)
    	{
    		// A non-zero CompareTo result means sceneName is not empty, so a scene load takes
    		// priority over the back button.
    		if(sceneName.CompareTo(string.Empty) != 0)
	    	{
	    		Debug.Log("toScene");
	    		LoadScene.LoadLevel(sceneName);
	    	}
	    	else if(optionBackBtn != null)
	    	{
	    		optionBackBtn.goToPausePanel();
	    	}
	    	
	    	// This runs regardless of which branch above was taken, whenever an option screen
	    	// button is assigned.
	    	if(btn_optionScreen)
			{
				btn_optionScreen.act();
			}
    	}
    	else
    	{
    		ControlSelectBtn_Click();
    	}
    }
}
