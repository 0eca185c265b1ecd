/*
 * Racing item with speed and duration values; its Start forces reGenTime to 10.
 */
using UnityEngine;

public class RacingItemBoost : RacingItem 
{
	public float speed = 50;
	public float duration = 0.5f;
	
	void Start () 
	{
		reGenTime = 10;
	}
}
