/*
 * reGen hides the renderer for reGenTime seconds, and Update shows it again when the countdown
 * ends; -1 turns hiding off, and calls during a countdown are ignored.
 */
using UnityEngine;

public class RacingItem : MonoBehaviour
{	
	public ColliderCallback colliderCallback;
	
	bool bRegen = false;
	float regenTimeLeft = 0;
	public int reGenTime = -1;
	
	void Update () 
	{
		if(bRegen)
		{	
			regenTimeLeft -= Time.deltaTime;
			
			if(regenTimeLeft <= 0)
			{
				bRegen = false;
				gameObject.renderer.enabled = true;
			}
		}
	}
	
	public void reGen()
	{
		if(!bRegen && reGenTime != -1)
		{
			bRegen = true;
			regenTimeLeft = reGenTime;
			
			gameObject.renderer.enabled = false;
		}
	}
}
