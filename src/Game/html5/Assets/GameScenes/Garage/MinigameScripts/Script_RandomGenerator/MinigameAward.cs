/*
 * Holds one minigame reward in coins and experience; the constructor takes experience as an int
 * and stores it as a float.
 */
using UnityEngine;

public class MinigameAward{

	public int coin;
	public float exp;
					
	public MinigameAward(int coin, int exp)
	{
		this.coin = coin;
		this.exp = exp;
	}
}
