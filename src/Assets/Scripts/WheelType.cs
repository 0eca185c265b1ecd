/*
 * Four wheel kinds, valued 0 to 3 in declaration order.
 */
using UnityEngine;

public enum WheelType
{
	YRotatable,
	PowerProvider,
	YRotatablePowerProvider,
	OnlyXRotatable
}
