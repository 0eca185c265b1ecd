// Scene "FreeModeSelection" (the lap-track picker): three track buttons, a level-lock cover in front of tracks 2 and 3,
// the info button and its panel (inactive), Back to the Garage, and a FingerManager on the UI camera.
using UnityEngine;

public static class FreeModeSelectionScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("FreeModeSelection", Build);
	}

	static void Build()
	{
		Camera cam = SceneKit.Make("UICamera", null, Vector3.zero, "MainCamera").AddComponent<Camera>();
		cam.orthographic = true;
		SceneKit.AddFingerManager(cam).checkFirstHitOnly = true;

		GameObject root = SceneKit.Make("FreeModeSelection", null, new Vector3(0f, 0f, 10f));
		SceneKit.Text(SceneKit.Make("title", root.transform, new Vector3(0f, 4f, 0f)), "Lap Mode: choose a track");
		GameObject menu = SceneKit.Make("LapSelection", root.transform);
		string[] names = { "Race Track A", "Race Track B", "Race Track C" };
		ButtonLevelLock[] locks = new ButtonLevelLock[2];
		for (int i = 0; i < 3; i++) {
			GameObject track = SceneKit.Button("track_" + (i + 1), menu.transform, new Vector3(-5f + 5f * i, 0f, 0f), names[i], 4f, 3f);
			SceneKit.Add<FreeModeSelectionBtn>(track, new { racingTrackType = (Racing_GameScene.RacingTrackType)i, gameIndex = i + 1 });
			if (i > 0) {
				// the cover sits in front of the button and takes its taps until the level is reached
				GameObject cover = SceneKit.Button("lock_" + (i + 1), menu.transform, new Vector3(-5f + 5f * i, 0f, -0.5f), "Locked: reach level " + (i + 1), 4f, 3f);
				locks[i - 1] = SceneKit.Add<ButtonLevelLock>(cover, new { requiredLevel = i + 1 });
			}
		}

		GameObject info = SceneKit.Make("InfoPanel", root.transform, new Vector3(0f, -1f, -1f));
		SceneKit.Text(info, "Race the laps of a track, passing its checkpoints in order. Finish to earn CP; beat your best time for a new record.");
		info.active = false;
		SceneKit.Add<FreeModeInfoBtn>(SceneKit.Button("btn_info", root.transform, new Vector3(6f, 4f, 0f), "Info", 1f, 1f), new { infoMenu = info });

		SceneKit.Add<LoadSceneBtn_3D>(SceneKit.Button("btn_back", root.transform, new Vector3(-6f, 4f, 0f), "Back", 1.5f, 1f), new { sceneName = "Garage" });

		SceneKit.Add<FreeModeSelection>(root, new { lapSelectionMenu = menu, levelLocks = locks });
	}
}
