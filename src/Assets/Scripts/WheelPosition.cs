/*
 * Four wheel positions valued 0 to 3: FL, FR, RL, RR.
 */
using UnityEngine;

public enum WheelPosition
{
	FL,
	FR,
	RL,
	RR
}
