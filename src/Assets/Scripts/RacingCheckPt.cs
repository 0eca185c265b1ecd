/*
 * Adds an order index and an increaseTime value, default 20, to RacingItem.
 */
using UnityEngine;

public class RacingCheckPt : RacingItem
{
	public int checkOrder;
	public float increaseTime = 20f;
}
