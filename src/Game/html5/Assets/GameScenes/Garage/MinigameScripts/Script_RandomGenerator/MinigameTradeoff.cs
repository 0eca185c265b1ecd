/*
 * Holds a minigame's oil and damage values, both set once by the constructor.
 */
using UnityEngine;

public class MinigameTradeoff{
	
	public float oil;
	public float damage;
		
	
		
		public MinigameTradeoff(float o, float d)
		{
			oil = o;
			damage = d;

		}
}
