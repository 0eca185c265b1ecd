/*
 * Ten button kinds, Music through Reset, valued 0 to 9 in order.
 */
using UnityEngine;

public enum OptionScreenButtonType
{
	Music,
	SFX,
	Graphic,
	Control,
	ControlMode,
	Back,
	ControlBack,
	GoToReset,
	CancelReset,
	Reset
}
