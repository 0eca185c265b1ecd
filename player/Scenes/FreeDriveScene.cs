// Scene "FreeDrive" (FreeDrive_GameScene, the older free drive; no code loads it: `load FreeDrive`): the car at the
// start point on a flat ground, the steering wheel (left_wheel / right_wheel, each an MG_WheelBtn; hidden in tilt mode),
// accelerator, brake, reset, pause with its menu (resume, options, replay, quit), and six coin spots of which three get a
// coin (the coin is a prefab asset of its own, prefab/FreeDrive/coin).
using UnityEngine;
using static SceneKit;

public static class FreeDriveScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("FreeDrive", Build);
		EngineHost.RegisterPrefab("prefab/FreeDrive/coin", () =>
		{
			GameObject coin = Make("coin");
			Box(coin, new Vector3(1f, 1f, 0.2f));
			coin.AddComponent<MeshRenderer>();
			return coin;
		});
	}

	static void Build()
	{
		GameObject camFocus = Make("camFocus");
		GameObject mainCam = Make("Main Camera", null, new Vector3(0f, 5f, -10f), "MainCamera");
		Add<Camera>(mainCam, new { cullingMask = ~(1 << UiLayer) });
		Add<SmoothFollow>(mainCam, new { target = camFocus.transform });
		Camera ui = UiCamera();
		AddFingerManager(ui);
		Transform u = ui.transform;
		Box(Make("ground", null, new Vector3(0f, -0.5f, 0f), null, LayerMask.NameToLayer("Ground")), new Vector3(400f, 1f, 400f));
		Transform spots = Make("coinSpots").transform;
		for (int i = 0; i < 6; i++) {
			Make("spot" + (i + 1), spots, new Vector3((i % 2) * 16f - 8f, 1f, 20f + i * 15f));
		}

		FreeDrive_GameScene scene = Make("FreeDrive").AddComponent<FreeDrive_GameScene>();
		GameObject wheel = Make("wheel", u, new Vector3(-5f, -3f, 10f));
		Add<MG_WheelBtn>(Button("left_wheel", wheel.transform, new Vector3(-0.8f, 0f, 0f), "<"), new { cam = ui });
		Add<MG_WheelBtn>(Button("right_wheel", wheel.transform, new Vector3(0.8f, 0f, 0f), ">"), new { cam = ui });
		Button("Accelerate", u, new Vector3(6f, -3f, 10f), "Go").AddComponent<MG_AccBtn>();
		Button("Brake", u, new Vector3(4f, -3f, 10f), "Brake").AddComponent<MG_BrakeBtn>();
		Add<MG2_ResetButton>(Button("Reset", u, new Vector3(-6f, 4f, 10f), "Reset"), new { freeDriveGameScene = scene });
		Text(Make("speedLabel", u, new Vector3(4f, 4f, 10f)), "km/h");

		GameObject pauseMenu = Make("pauseMenu", u, new Vector3(0f, 0f, 9f));
		GameObject main = Make("mainPauseMenu", pauseMenu.transform);
		GameObject option = Make("optionMenu", pauseMenu.transform);
		MG_PauseBtn pause = Add<MG_PauseBtn>(Button("Pause", u, new Vector3(0f, 4f, 10f), "Pause"), new { pauseMenu, optionMenu = option });
		Add<MG_ResumeBtn>(Button("Resume", main.transform, new Vector3(0f, 1.5f, 0f), "Resume"), new { pauseBtn = pause });
		Button("Options", main.transform, new Vector3(0f, 0.5f, 0f), "Options").AddComponent<MG_OptionBtn>();
		Button("Replay", main.transform, new Vector3(0f, -0.5f, 0f), "Replay").AddComponent<MG_ReplayBtn>();
		Button("Quit", main.transform, new Vector3(0f, -1.5f, 0f), "Quit").AddComponent<MG_QuitBtn>();
		pauseMenu.active = false;

		Set(scene, new
		{
			startPoint = Make("startPoint", null, new Vector3(0f, 1f, 0f)).transform, camFocus = camFocus.transform, wheel,
			meterMesh = Text(Make("speed", u, new Vector3(3f, 4f, 10f)), "0"), pauseMenu, mainPauseMenu = main, optionMenu = option,
			accelerometerCarControl = scene.gameObject.AddComponent<AccelerometerCarControl>(),
			coinPrefab = Resources.Load("prefab/FreeDrive/coin"), coinPosWrapper = spots
		});
	}
}
