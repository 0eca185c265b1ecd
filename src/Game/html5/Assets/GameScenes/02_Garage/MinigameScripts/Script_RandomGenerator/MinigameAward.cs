using UnityEngine;

public class MinigameAward{

	public int coin;
	public float exp;
					
	public MinigameAward(int c, int e)
	{
		coin = c;
		exp = e;
	}
}
