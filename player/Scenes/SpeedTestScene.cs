// Scene "SpeedTest" (no code loads it; `load SpeedTest`): the lights count down, three meter sessions boost the car
// (a touch anywhere reaches SP_UIController), then the ramp and the finish line, and the result panel (MG_Result,
// tagged MG_Result, its camera off until the end). The road is a prefab asset (prefab/SpeedTest/road); the result's
// info block is the race's (RaceScene.ResultInfoBlockPath, layer 11). The needle sweeps 0°→120° in sections of 20°:
// 1 (too early) Poor, 2 OK, 3-5 Good, 6 Excellent, 7 (at the top) Poor.
using UnityEngine;
using static SceneKit;

public static class SpeedTestScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("SpeedTest", Build);
		// Build loads the road with Resources.Load under this same path, so the two strings must
		// stay equal.
		EngineHost.RegisterPrefab("prefab/SpeedTest/road", () =>
		{
			// The road's 20-unit depth matches roadLength = 20 in Build, and it sits on the Ground
			// layer like the ramp.
			GameObject road = Make("road", null, default, null, LayerMask.NameToLayer("Ground"));
			Box(road, new Vector3(12f, 0.4f, 20f));
			road.AddComponent<MeshRenderer>();
			return road;
		});
	}

	static void Build()
	{
		GameObject camFocus = Make("camFocus");
		GameObject main = Make("Main Camera", null, new Vector3(0f, 4f, -10f), "MainCamera");
		// Every layer except UiLayer is rendered here, so UI objects appear only through the UI
		// camera.
		Add<Camera>(main, new { cullingMask = ~(1 << UiLayer) });
		// The camera trails camFocus rather than the car. camFocus is handed to SpeedTest below,
		// together with the offset pt_carCamFocus.
		Add<SmoothFollow>(main, new { target = camFocus.transform });
		Camera ui = UiCamera();
		AddFingerManager(ui);
		Transform u = ui.transform;

		SpeedTest speedTest = Make("SpeedTest").AddComponent<SpeedTest>();
		GameObject ramp = Make("ramp", null, default, null, LayerMask.NameToLayer("Ground"));
		Box(ramp, new Vector3(12f, 2f, 10f));
		// Both the ramp and the finish line start inactive and stay reachable only through the
		// references given to SpeedTest.
		ramp.active = false;
		GameObject finishLine = Make("finishLine");
		Box(finishLine, new Vector3(12f, 4f, 1f), true);
		Text(finishLine, "FINISH");
		// SP_FinishLine gets the SpeedTest through st, so crossing the line can reach the run.
		Add<SP_FinishLine>(finishLine, new { st = speedTest });
		finishLine.active = false;

		GameObject play = Make("gamePlayUI", u, new Vector3(0f, 0f, 10f));
		Text(Make("speedLabel", play.transform, new Vector3(-6f, -4f, 0f)), "km/h");
		Text(Make("distanceLabel", play.transform, new Vector3(-2f, -4f, 0f)), "Distance");
		Text(Make("boostsLabel", play.transform, new Vector3(4f, 4f, 0f)), "Boosts");
		GameObject mask = Make("mask", Make("speedBar", play.transform, new Vector3(0f, -4.5f, 0f)).transform, new Vector3(1f, 0f, 0f));
		// mask.transform.parent is the speedBar object made inline above, so SP_SpeedBar sits on
		// the bar and its mask is the bar's child.
		SP_SpeedBar speedBar = Add<SP_SpeedBar>(mask.transform.parent.gameObject, new { mask_speedBar = mask.transform, posX_zeroWidth = 3f });

		Transform meterGo = Make("meter", play.transform, new Vector3(5f, -2f, 0f)).transform;
		Transform needle = Make("needle", meterGo).transform;
		var indicators = new ParticleEmitter[7];
		// Seven emitters, one per meter section, matching meterNumSections = 7.
		for (int i = 0; i < 7; i++) indicators[i] = Make("indicator" + (i + 1), meterGo).AddComponent<ParticleEmitter>();
		// The angles mark the section boundaries 20° apart. A needle at 70° lies between 60° and
		// 80°, the fourth section, which counts as Good.
		SP_Meter meter = Add<SP_Meter>(meterGo.gameObject, new
		{
			meterNeedle = needle, meterNeedlePoint = Make("needlePoint", needle, new Vector3(0f, 1f, 0f)).transform, indicators,
			meterMinOKSection = 2, meterMaxOKSection = 6, meterNumSections = 7,
			meterSectionAngles = new float[] { 0f, 20f, 40f, 60f, 80f, 100f, 120f },
			meterSectionAwards = new float[] { 0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.6f },
			maxRotateTime = 1.5f, minRotateTime = 0.8f, rotateTimeCoef = 0.5f, shakeObjects = new[] { meterGo.gameObject }
		});

		GameObject pops = Make("popups", u, new Vector3(0f, 1f, 10f));
		SP_PopUpControl popups = Add<SP_PopUpControl>(pops, new
		{
			excellentIcon = Icon("excellent", pops, "Excellent!"), goodIcon = Icon("good", pops, "Good"), oKIcon = Icon("ok", pops, "OK"),
			poorIcon = Icon("poor", pops, "Poor"), finishedIcon = Icon("finished", pops, "Finished"),
			shakeAmount = 0.2f, shakeTime = 1f, scaleTime = 0.3f
		});

		Add<MG_QuitBtn>(Button("Quit", play.transform, new Vector3(6f, -4f, 0f), "Quit"));
		// numBoosts = 3 matches the three meter sessions. The three text meshes start empty.
		Set(speedTest, new
		{
			camFocus = camFocus.transform, pt_carCamFocus = new Vector3(0f, 1f, 0f), road_container = Make("roads").transform,
			p_road = ((GameObject)Resources.Load("prefab/SpeedTest/road")).transform, numInitialRoads = 3, roadLength = 20f,
			finishLine, ramp, gamePlayUI = play, numBoosts = 3, speedBar, meter, sppopupcontrol = popups,
			tm_speed = Text(Make("speed", play.transform, new Vector3(-7.5f, -4f, 0f)), ""),
			tm_distance = Text(Make("distance", play.transform, new Vector3(-3.5f, -4f, 0f)), ""),
			tm_numBoostsLeft = Text(Make("boostsLeft", play.transform, new Vector3(5.5f, 4f, 0f)), "")
		});
		// SP_UIController shares the SpeedTest's object.
		speedTest.gameObject.AddComponent<SP_UIController>();

		// three lights, then the rig flies off
		GameObject rig = Make("lights", u, new Vector3(0f, 3f, 10f));
		string[] words = { "Ready", "Set", "GO!" };
		var lights = new GameObject[3];
		var emitters = new Transform[3];
		for (int i = 0; i < 3; i++) {
			// x = i × 2 − 2 gives −2, 0 and 2, and each sparks emitter sits at its light's
			// position. words[i] labels lights[i].
			lights[i] = Make("light" + (i + 1), rig.transform, new Vector3(i * 2f - 2f, 0f, 0f));
			Text(lights[i], words[i]);
			lights[i].active = false;
			emitters[i] = Make("sparks" + (i + 1), rig.transform, new Vector3(i * 2f - 2f, 0f, 0f)).transform;
			emitters[i].gameObject.AddComponent<ParticleEmitter>();
		}
		// SP_Light gets the lights, their emitters and the SpeedTest. It switches lights 0.8 s
		// apart.
		Add<SP_Light>(rig, new { speedTest, lights, lightEmitter_containers = emitters, switchLightInterval = 0.8f });

		// the result panel, seen by its own camera once the run ends
		GameObject result = Make("MG_Result", null, new Vector3(2000f, 0f, 0f), "MG_Result", UiLayer);
		// Depth 2 draws this camera over lower-depth cameras. Its mask ORs UiLayer with layer 11,
		// which carries the shared result info block.
		Camera cam = Add<Camera>(Make("resultCamera", result.transform, new Vector3(0f, 0f, -10f)),
			new { orthographic = true, depth = 2f, cullingMask = 1 << UiLayer | 1 << 11 });
		cam.enabled = false;
		Text(Make("rewardLabel", result.transform, new Vector3(-2f, 1f, 0f)), "CP");
		Text(Make("title", result.transform, new Vector3(0f, 3f, 0f)), "Speed Test Result");
		Add<MG_Result>(result, new
		{
			p_resultInfoBox = ((GameObject)Resources.Load(RaceScene.ResultInfoBlockPath)).GetComponent<ResultInfoBlock>(),
			cam, pt_resultInfoBoxs = Make("pt_info", result.transform, new Vector3(0f, 1f, 0f)).transform
		});
		Button("Confirm", result.transform, new Vector3(-2f, -3f, 0f), "Confirm").AddComponent<MG_Result_ConfirmBtn>();
		Button("Replay", result.transform, new Vector3(2f, -3f, 0f), "Replay").AddComponent<MG_ReplayBtn>();
	}

	/// <summary>
	/// Returns the FadingText's GameObject, because the popup icon fields are given GameObjects.
	/// </summary>
	static GameObject Icon(string name, GameObject parent, string text)
	{
		return FadingText(name, parent.transform, default, text).gameObject;
	}
}
