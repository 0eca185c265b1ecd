// Stand-in for Prime31's GameCenterBinding (iOS Game Center): there is no Game Center here; showing a board logs a line.
using UnityEngine;

public static class GameCenterBinding
{
	public static void authenticateLocalPlayer() { }

	public static void reportScore(long score, string leaderboardId) { }

	public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope)
	{
		Debug.Log("Game Center is not available: no leaderboard shown");
	}

	public static void showLeaderboardWithTimeScopeAndCategory(GameCenterLeaderboardTimeScope timeScope, string leaderboardId)
	{
		showLeaderboardWithTimeScope(timeScope);
	}
}
