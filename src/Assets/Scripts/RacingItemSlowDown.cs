/*
 * Racing item with a negative default speed; its Start forces reGenTime to 10.
 */
using UnityEngine;

public class RacingItemSlowDown : RacingItem 
{
	public float speed = -40;
	public float duration = 2.0f;
	
	void Start () 
	{
		reGenTime = 10;
	}
}
