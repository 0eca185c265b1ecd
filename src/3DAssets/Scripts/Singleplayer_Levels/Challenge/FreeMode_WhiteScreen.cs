/*
 * Covers the screen with a white flash while the car is reset. fadeIn turns the object on and
 * fades it to full white. At full white it calls resetCar on the scene. It then fades back out and
 * turns itself off.
 */
using UnityEngine;

public class FreeMode_WhiteScreen : MonoBehaviour 
{
	public Racing_GameScene racing_GameScene;
	
	public void fadeIn()
	{
		gameObject.SetActiveRecursively(true);
		// The screen is fully white at 0.8 s, when resetCar is called. The second tween starts at
		// 1.0 s and ends at 1.8 s, when disable runs.
		iTween.ColorTo(gameObject, iTween.Hash("a", 1, "includechildren", true, "time", 0.8, "oncomplete", "resetCar"));
		iTween.ColorTo(gameObject, iTween.Hash("a", 0, "includechildren", true, "delay", 1, "time", 0.8, "oncomplete", "disable"));
	}
	
	private void resetCar()
	{
		if(racing_GameScene != null)
		{
			racing_GameScene.resetCar();
		}
	}
	
	private void disable()
	{
		gameObject.SetActiveRecursively(false);
	}
}
