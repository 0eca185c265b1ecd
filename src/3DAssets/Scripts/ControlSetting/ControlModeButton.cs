/*
 * Stores this button's chosen car control mode as the current setting once a touch on the button
 * completes.
 */
using UnityEngine;

public class ControlModeButton : GUI3D_Button 
{
	public CarControlMode carControlMode;
	
	public override void TouchCompleteAction()
	{
		Debug.Log("ControlModeButton::TouchCompleteAction()");
		CarControlSetting.SetControlMode(carControlMode);
	}
}
