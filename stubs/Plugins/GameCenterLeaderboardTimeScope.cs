// Stand-in for Prime31's GameCenterLeaderboardTimeScope.
public enum GameCenterLeaderboardTimeScope { AllTime }
