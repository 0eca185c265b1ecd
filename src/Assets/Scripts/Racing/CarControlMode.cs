using UnityEngine;

// Stored as PlayerPrefs "ControlID": 1 = Touch, 2 = Acc (CarControlSetting); names are the option toggle labels.
public enum CarControlMode
{
	/// <summary>
	/// Default when ControlID is missing, since GetControlMode reads it as 1.
	/// </summary>
	Touch,
	Acc
}
