/*
 * Runs the track selection scene. Start hides MainClass's car name and profile bars, plays music
 * 1, shows an ad, logs the visit and subscribes to FreeModeSelectionBtn_Clicked. On that event
 * lapSelClicked sets Racing_GameScene up for a lap race on the chosen track, picks its leaderboard
 * ID and fades into scene MG_3. The button stores the track type before raising the event, so
 * lapSelClicked reads the chosen track.
 */
using UnityEngine;

public class FreeModeSelection : MonoBehaviour {

	public GameObject controlMenu;
	public GameObject lapSelectionMenu;

	public ButtonLevelLock[] levelLocks;
	
	/// <summary>
	/// Static, shared by every instance, and reassigned on each Start.
	/// </summary>
	private static MainClass mainClass;
	
	void Start() {
		mainClass = MainClass.sharedInstance;
		mainClass.hideCarNameBar();
		mainClass.hideProfileBar();

		AudioController.PlayMusic(1);

		FreeModeSelectionBtn.FreeModeSelectionBtn_Clicked += lapSelClicked;

		Debug.Log("Start");

		// Hide the tutorial
		loadTutorial();

		AdController.showAD();
		
		FlurryController.LogEvent("Scene Visit", "Scene", Application.loadedLevelName);
	}

	void OnDestroy() {
		// Removes the static subscription so a destroyed scene object is not called on later
		// clicks.
		FreeModeSelectionBtn.FreeModeSelectionBtn_Clicked -= lapSelClicked;
	}
	
	private void loadTutorial() {
		// A player with at least one race gets both tutorial flags set, so those tutorials count
		// as done.
		if(mainClass.currentSaveData.totalPlayRace > 0) {
			PlayerPrefs.SetInt("isGarageViewToLapModeTutorialDoneOnce", 1);
			PlayerPrefs.SetInt("isGarageViewToMarketingTutorialEnteredOnce", 1);
		}
	}
	
	private void lapSelClicked() {
		Racing_GameScene.EnableCarStatPanel(true);
		
		Racing_GameScene.EnableSpeedMeterSecPos(false);
		Racing_GameScene.EnableFreeMode(false);
		
		// Track types 1 to 3 map to leaderboardIDs entries 0 to 2; any other type only logs and
		// sets no ID.
		switch(Racing_GameScene.racingTrackType) {
			case Racing_GameScene.RacingTrackType.createACar3D_RacingTrackType_1:
			Racing_GameScene.SetLeaderboardID(CurrentPlatformSetting.leaderboardIDs[0]);
			break;
			case Racing_GameScene.RacingTrackType.createACar3D_RacingTrackType_2:
			Racing_GameScene.SetLeaderboardID(CurrentPlatformSetting.leaderboardIDs[1]);
			break;
			case Racing_GameScene.RacingTrackType.createACar3D_RacingTrackType_3:
			Racing_GameScene.SetLeaderboardID(CurrentPlatformSetting.leaderboardIDs[2]);
			break;
			default:
			Debug.Log("No leaderboard ID is provided");
			break;
		}
		
		FlurryController.LogEvent("Play Tracks", "Track Index", Racing_GameScene.racingTrackType.ToString());
		
		// The fade is started before the scene load is requested.
		LoadScene.FadeInTransition();
		LoadScene.LoadLevel("MG_3");
	}
}
