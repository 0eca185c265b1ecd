using UnityEngine;

/// <summary>
/// Store, leaderboard and Tapjoy IDs for the build; arrays are read by position, so keep their
/// order.
/// </summary>
public static class CurrentPlatformSetting
{
	// The 960x640 layout is the iPhone one: no resolution adaptation (MainClass.initResolution).
	public static Platform currentPlatform = Platform.IOS;
	public static ScreenOrientation screenOrientation = ScreenOrientation.LandscapeLeft;

	// Lap tracks 1-3 (Racing_GameScene.RacingTrackType order).
	public static string[] leaderboardIDs = { "carcreator3d.lap1", "carcreator3d.lap2", "carcreator3d.lap3" };

	// CP packs by index: 100, 210, 460, 10000 CP (MainClass.purchaseSuccessful).
	public static string[] productIds = { "com.example.carcreator3d.cp100", "com.example.carcreator3d.cp210", "com.example.carcreator3d.cp460", "com.example.carcreator3d.cp10000" };

	// Tapjoy pay-per-action: three cars created, track 1, 2, 3 finished.
	public static string[] tapjoyPlayPerActionIDs = { "ppa-three-cars", "ppa-finish-track-1", "ppa-finish-track-2", "ppa-finish-track-3" };

	public static string tapjoyID = "tapjoy-app-id";
	public static string tapjoySKey = "tapjoy-secret-key";
	public static string ituneID = "000000000";
}
