using UnityEngine;

public class RacingItem : MonoBehaviour
{	
	public ColliderCallback colliderCallback;
	
	bool bRegen = false;
	float curTime = 0;
	public int reGenTime = -1;
	
	void Update () 
	{
		if(bRegen)
		{	
			curTime -= Time.deltaTime;
			
			if(curTime <= 0)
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
			curTime = reGenTime;
			
			gameObject.renderer.enabled = false;
		}
	}
}
