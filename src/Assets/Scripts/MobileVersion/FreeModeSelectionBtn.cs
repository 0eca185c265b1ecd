/*
 * Track button: on release it stores its racingTrackType in Racing_GameScene, raises
 * FreeModeSelectionBtn_Clicked, then increments the player's totalPlayRace count and saves the
 * user data.
 */
using UnityEngine;

public class FreeModeSelectionBtn : MonoBehaviour {
	public delegate void FreeModeSelectionBtn_EventHandler();
	public static event FreeModeSelectionBtn_EventHandler FreeModeSelectionBtn_Clicked;
	public Racing_GameScene.RacingTrackType racingTrackType;
	public int gameIndex = 1;
	
	void FingerEnd(FingerTouch fingerTouch) {
		// In the editor only OnMouseUp selects, so a click is handled once.
		if(!Application.isEditor) selectGame();
	}
	
	//use mouse instead on pc
	void OnMouseUp() {
		selectGame();
	}
	
	//button behaviors
	void selectGame() {
		// Must precede the event, because the listener reads Racing_GameScene.racingTrackType to
		// choose the leaderboard.
		Racing_GameScene.setRacingTrack(racingTrackType);
		if(FreeModeSelectionBtn_Clicked != null) {
			FreeModeSelectionBtn_Clicked();
		}

		MainClass mainClass = MainClass.sharedInstance;
		// The count rises after the listener has already run.
		mainClass.currentSaveData.totalPlayRace++;
		mainClass.saveUserDataFile();
		
		Debug.Log("TotalPlayRace = " + mainClass.currentSaveData.totalPlayRace);
	}
}
