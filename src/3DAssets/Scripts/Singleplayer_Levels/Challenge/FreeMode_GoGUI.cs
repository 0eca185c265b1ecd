/*
 * Runs the "ready, go" countdown banner that starts play. A first shake ignores the time scale, so
 * it runs even while the game is paused. When it ends, finishReadyAnimation puts the race into the
 * Playing state. It then shows "GO!", shakes again and fades the banner out. Last, it fades the
 * tutorial texts.
 */
using UnityEngine;

public class FreeMode_GoGUI : MonoBehaviour 
{
	public Racing_GameScene racing_GameScene;
	public TextMesh goText;
	public TextMesh goShadowText;
	
	public GameObject tutorialTexts;

	// Use this for initialization
	void Start () 
	{
		// The oncomplete callback is found by name through iTween, so renaming
		// finishReadyAnimation breaks the chain.
		iTween.ShakeScale(gameObject, iTween.Hash("x", 0.05, "y", 0.05, "z", 0.05, "time", 1.6, "ignoretimescale", true, "oncomplete", "finishReadyAnimation"));
	}
	
	private void finishReadyAnimation()
	{
		if(racing_GameScene != null)
		{
			racing_GameScene.setState(Racing_GameScene.RacingState.RacingState_Playing);
		}
		goShadowText.text = goText.text = "GO!";
		iTween.ShakeScale(gameObject, iTween.Hash("x", 0.05, "y", 0.05, "z", 0.05, "time", 1.6, "ignoretimescale", true));
		// A zero-time tween snaps the banner fully opaque. Without it the fade below would begin
		// from whatever alpha the banner already had.
		iTween.ColorTo(gameObject, iTween.Hash("a", 1, "includechildren", true, "time", 0.0));
		// The GO banner is fully hidden at 1.0 s: a 0.5 s delay plus a 0.5 s fade. The tutorial
		// texts stay until 3.5 s: a 2.5 s delay plus a 1 s fade.
		iTween.ColorTo(gameObject, iTween.Hash("a", 0, "includechildren", true, "delay", 0.5, "time", 0.5));
		iTween.ColorTo(tutorialTexts, iTween.Hash("a", 0, "includechildren", true, "delay", 2.5, "time", 1));
	}
}
