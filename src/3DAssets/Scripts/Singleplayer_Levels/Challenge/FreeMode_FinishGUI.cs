/*
 * Plays the finish banner animation and then ends the race. The banner shakes, then fades out, and
 * the fade's completion callback calls finishGame on the scene controller when one is assigned.
 */
using UnityEngine;

public class FreeMode_FinishGUI : MonoBehaviour 
{
	public Racing_GameScene racing_GameScene;

	// Use this for initialization
	void Start () 
	{
		Debug.Log("start finish text");
		iTween.ShakeScale(gameObject, iTween.Hash("x", 0.05, "y", 0.05, "z", 0.05, "time", 2));
		// The fade starts at 1.7 s and lasts 0.8 s, so it ends at 2.5 s, after the 2 s shake.
		// iTween then sends finishAnimation to this object by name.
		iTween.ColorTo(gameObject, iTween.Hash("a", 0, "includechildren", true, "delay", 1.7, "time", 0.8, "oncomplete", "finishAnimation"));
	}
	
	private void finishAnimation()
	{
		if(racing_GameScene != null)
		{
			racing_GameScene.finishGame();
		}
	}
}
