/*
 * Opens the Game Center all-time leaderboard on mouse release, or on finger release outside the
 * editor, after logging the current scene's name.
 */
using UnityEngine;

public class GameCenter_Btn : MonoBehaviour {

	void OnMouseUp()
	{
		showLeaderboard();
	}

	void FingerEnd(FingerTouch fingerTouch)
	{
		// for Touch device
		if(!Application.isEditor)
			showLeaderboard();
	}

    void showLeaderboard()
    {
        FlurryController.LogEvent("Game Center Btn in " + Application.loadedLevelName);
        GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
    }
}
