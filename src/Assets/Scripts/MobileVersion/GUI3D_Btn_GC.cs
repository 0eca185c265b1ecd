/*
 * Opens the Game Center all-time leaderboard on release, by touch on devices and by mouse-up in
 * the editor.
 */
using UnityEngine;

public class GUI3D_Btn_GC : MonoBehaviour {

	public string leaderboardID;

	private void FingerEnd(FingerTouch evt) {
		if(!Application.isEditor) {
			showGC();
		}
	}

	private void OnMouseUp() {
		showGC();
	}

	private void showGC() {
		if(leaderboardID != string.Empty) {
			Debug.Log("Show leaderboard: " + leaderboardID);
			GameCenterBinding.showLeaderboardWithTimeScopeAndCategory(GameCenterLeaderboardTimeScope.AllTime, leaderboardID);
		}
		else {
			// With no ID set, the category is built from the track, for example "lb_" plus
			// createACar3D_RacingTrackType_2.
			GameCenterBinding.showLeaderboardWithTimeScopeAndCategory(GameCenterLeaderboardTimeScope.AllTime, "lb_" + Racing_GameScene.racingTrackType.ToString());
		}
	}
}
