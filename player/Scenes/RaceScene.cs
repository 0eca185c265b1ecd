// Scene "MG_3" (lap race and free drive): Racing_GameScene and every object it is wired to — the follow camera on its
// rig, the HUD (steering wheels, brake, drift, turbo, pause, timer/lap/checkpoint/speed texts, lap-time flash, car
// stats, jump panels) on its own camera with the FingerManager, "Ready"/"GO!", the finish text, the white fade, the
// pause menu, the result screen (MG_Result, tag "MG_Result") and the top-score board, each seen by a camera that
// starts disabled; "CarEffectData"; the start point. Also the ResultInfoBlock and AudioSourceControl prefabs.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Racing_GameScene is created at the start of Build but only wired at its end, once every HUD,
/// menu and camera object exists.
/// </summary>
public static class RaceScene
{
	/// <summary>
	/// Public, so the info block is registered in Register and loaded in Build through this one
	/// string.
	/// </summary>
	public const string ResultInfoBlockPath = "prefab/UI/ResultInfoBlock";
	/// <summary>
	/// Each overlay gets its own layer so that one camera draws only it: 1 &lt;&lt; 10 is 1024, 1
	/// &lt;&lt; 11 is 2048, 1 &lt;&lt; 12 is 4096.
	/// </summary>
	const int HudLayer = 10, ResultLayer = 11, BoardLayer = 12;

	public static void Register()
	{
		EngineHost.RegisterScene("MG_3", Build);
		EngineHost.RegisterPrefab(ResultInfoBlockPath, BuildResultInfoBlock);
		// Built with new GameObject rather than SceneKit.Make; the AudioSource is added first and
		// handed to AudioSourceController as audioSource.
		EngineHost.RegisterPrefab("prefab/audio/AudioSourceControl", () => {
			GameObject go = new GameObject("AudioSourceControl");
			SceneKit.Add<AudioSourceController>(go, new { audioSource = go.AddComponent<AudioSource>() });
			return go;
		});
	}

	static void Build()
	{
		Racing_GameScene game = SceneKit.Make("RacingGame").AddComponent<Racing_GameScene>();
		SceneKit.Add<CarEffectData>(SceneKit.Make("CarEffectData"), new {
			engineSound = new AudioClip(), skidSound = new AudioClip(), brakeSound = new AudioClip(), turboSound = new AudioClip() });

		Transform startPoint = SceneKit.Make("StartPoint").transform;
		Transform camFocus = SceneKit.Make("CamFocus").transform;
		// The rig sits at (0, 3, -6); the main camera rides it at local zero, while SmoothFollow
		// is given CamFocus as its target at distance 5.
		GameObject rig = SceneKit.Make("CameraRig", null, new Vector3(0f, 3f, -6f));
		GameObject mainCam = SceneKit.Make("Main Camera", rig.transform, Vector3.zero, "MainCamera");
		// Excludes the three overlay layers: ~(1024 | 2048 | 4096) is ~7168, so the main camera
		// draws everything except HUD, result and board, which their own cameras draw.
		mainCam.AddComponent<Camera>().cullingMask = ~((1 << HudLayer) | (1 << ResultLayer) | (1 << BoardLayer));
		// Kept to hand to Racing_GameScene as audioListener.
		AudioListener listener = mainCam.AddComponent<AudioListener>();
		SceneKit.Add<SmoothFollow>(mainCam, new { target = camFocus, distance = 5 });

		// The HUD camera sits at y 1000, the height of the HUD root, with depth 1 and enabled from
		// the start; it sees only layer 10.
		Camera hudCam = MakeCamera("HUDCamera", 1000f, HudLayer, 1, true);
		SceneKit.AddFingerManager(hudCam);
		AccelerometerCarControl acc = SceneKit.Add<AccelerometerCarControl>(SceneKit.Make("AccControl"), new { MAX_ACC = 1 });

		// HUD
		Transform hud = SceneKit.Make("HUD", null, new Vector3(0f, 1000f, 10f), null, HudLayer).transform;
		// The steering wheels sit bottom left at x -6 and -3.5, both told the HUD camera; brake
		// and drift mirror them at bottom right.
		GameObject left = Button("left_wheel", hud, -6f, -3.5f, "<");
		GameObject right = Button("right_wheel", hud, -3.5f, -3.5f, ">");
		SceneKit.Add<MG_WheelBtn>(left, new { cam = hudCam });
		SceneKit.Add<MG_WheelBtn>(right, new { cam = hudCam });
		SceneKit.Add<MG_BrakeBtn>(Button("brake", hud, 3.5f, -3.5f, "Brake"));
		SceneKit.Add<MG_AccBtn>(Button("drift", hud, 6f, -3.5f, "Drift"));
		GameObject turbo = Button("turbo", hud, 6f, -1f, "Turbo");
		// The turbo button gets an empty child, "mask", as turboBtnMask.
		SceneKit.Add<MG_TurboBtn>(turbo, new { turboBtnMask = SceneKit.Make("mask", turbo.transform).transform });
		// Kept so that the Resume button and the pause menu can be linked to it below.
		MG_PauseBtn pause = SceneKit.Add<MG_PauseBtn>(Button("pause", hud, 6.5f, 4f, "Pause"));

		// Each shadow is a child of its text at local (0, 0), so it follows the text wherever it
		// moves.
		TextMesh timer = Text("timer", hud, 0f, 4.2f, ""), timerShadow = Text("timerShadow", timer.transform, 0f, 0f, "");
		TextMesh lap = Text("lap", hud, -6f, 4.2f, ""), lapShadow = Text("lapShadow", lap.transform, 0f, 0f, "");
		TextMesh best = Text("bestTime", hud, 3f, 4.2f, ""), bestShadow = Text("bestTimeShadow", best.transform, 0f, 0f, "");
		TextMesh checkPt = Text("checkPt", hud, 0f, 3.4f, "");
		GameObject lastLap = SceneKit.Make("LapTimeBase", hud, new Vector3(0f, 2.4f, 0f));
		TextMesh lapTime = Text("lapTime", lastLap.transform, 0f, 0f, ""), lapTimeShadow = Text("lapTimeShadow", lapTime.transform, 0f, 0f, "");
		// The last-lap flash starts inactive; the game gets it as lastLapObject.
		lastLap.active = false;
		Transform meter = SceneKit.Make("SpeedMeter", hud, new Vector3(0f, -4f, 0f)).transform;
		TextMesh speed = Text("speed", meter, 0f, 0f, ""), speedShadow = Text("speedShadow", speed.transform, 0f, 0f, "");
		// An empty marker at (-6, 2.5) in the HUD; only its transform is handed to the game, as
		// speedMeter_secPos.
		Transform meterSecPos = SceneKit.Make("SpeedMeterSecPos", hud, new Vector3(-6f, 2.5f, 0f)).transform;
		GameObject stats = SceneKit.Make("CarStats", hud, new Vector3(-6f, 1f, 0f));
		stats.AddComponent<MeshRenderer>();

		GameObject go = SceneKit.Make("Go", hud, new Vector3(0f, 1f, 0f));
		// Both the text and its shadow start on "Ready".
		TextMesh goText = Text("goText", go.transform, 0f, 0f, "Ready"), goShadow = Text("goShadow", goText.transform, 0f, 0f, "Ready");
		GameObject tips = Text("tips", hud, 0f, -1.5f, "Steer, drift and fire the turbo!").gameObject;
		SceneKit.Add<FreeMode_GoGUI>(go, new { racing_GameScene = game, goText = goText, goShadowText = goShadow, tutorialTexts = tips });

		// The two jump panels sit at y 2 and 0.5 on the HUD's right; the last argument, 3 or 5,
		// becomes minimumScoreToShowSectionScorePanel.
		FreeDriveHighScorePanel highJump = JumpPanel("highJump", hud, 2f, game, FreeDriveScoreType.highJumpScore, 3f);
		FreeDriveHighScorePanel longJump = JumpPanel("longJump", hud, 0.5f, game, FreeDriveScoreType.longJumpScore, 5f);

		// With the HUD camera at z 0 looking along +z, the layer 10 overlays stack by z: the white
		// fade at 5 is nearest, then the pause menu at 8, FINISH at 9 and the HUD at 10.
		GameObject finish = SceneKit.Make("Finish", null, new Vector3(0f, 1001f, 9f), null, HudLayer);
		finish.AddComponent<MeshRenderer>();
		SceneKit.Text(finish, "FINISH!");
		SceneKit.Add<FreeMode_FinishGUI>(finish, new { racing_GameScene = game });
		// FINISH, the white fade and the pause menu all start inactive.
		finish.active = false;
		GameObject white = SceneKit.Make("WhiteScreen", null, new Vector3(0f, 1000f, 5f), null, HudLayer);
		white.AddComponent<MeshRenderer>();
		FreeMode_WhiteScreen whiteScreen = SceneKit.Add<FreeMode_WhiteScreen>(white, new { racing_GameScene = game });
		white.active = false;

		// the pause menu, in front of the HUD
		Transform menu = SceneKit.Make("PauseMenu", null, new Vector3(0f, 1000f, 8f), null, HudLayer).transform;
		SceneKit.Add<MG_ResumeBtn>(Button("Resume", menu, 0f, 2f, "Resume"), new { pauseBtn = pause });
		SceneKit.Add<MG_HelpBtn>(Button("Help", menu, 0f, 0.7f, "Help"));
		SceneKit.Add<MG_OptionBtn>(Button("Options", menu, 0f, -0.6f, "Options"));
		SceneKit.Add<MG_QuitBtn>(Button("Quit", menu, 0f, -1.9f, "Quit"));
		menu.gameObject.active = false;
		// This Set runs after the menu is built, because pauseMenu needs the finished object.
		SceneKit.Set(pause, new { pauseMenu = menu.gameObject });

		// the top-score board (TopScore3D) and the result screen (MG_Result), each under its own disabled camera
		Camera boardCam = MakeCamera("TopScoreCamera", 3000f, BoardLayer, 3, false);
		// The board sits at y 3000, the height of its camera, on layer 12.
		Transform board = SceneKit.Make("TopScore", null, new Vector3(0f, 3000f, 10f), null, BoardLayer).transform;
		TextMesh lapName = Text("lapName", board, 0f, 3.5f, "");
		var rows = new List<TopScoreText3D>();
		// Three rank rows at y 2, 0.8 and -0.4, 1.2 apart, each with a name text at x -2 and a
		// time text at x 2.
		for (int i = 0; i < 3; i++) {
			GameObject row = SceneKit.Make("rank" + (i + 1), board, new Vector3(0f, 2f - 1.2f * i, 0f));
			rows.Add(SceneKit.Add<TopScoreText3D>(row, new {
				carNameMesh = Text("rank" + (i + 1) + "Name", row.transform, -2f, 0f, ""), timeMesh = Text("rank" + (i + 1) + "Time", row.transform, 2f, 0f, "") }));
		}
		// TopScore3D and its buttons point at each other, so it is added bare, the buttons are
		// made with it, and the Set below completes it.
		TopScore3D topScore = board.gameObject.AddComponent<TopScore3D>();
		GameObject boardOk = Button("TopScoreOK", board, -1.5f, -3.5f, "OK");
		SceneKit.Add<TopScoreBackBtn3D>(boardOk, new { topScore3D = topScore });
		GameObject gc = Button("GameCenter", board, 1.5f, -3.5f, "Game Center");
		GUI3D_Btn_GC gcBtn = SceneKit.Add<GUI3D_Btn_GC>(gc, new { leaderboardID = "" });
		SceneKit.Set(topScore, new { cam = boardCam, btn_OK = boardOk.transform, btn_GC = gc.transform, gui3D_Btn_GC = gcBtn, lapNameMesh = lapName, topScoreText3DRank = rows });

		// The result camera sits at y 2000 with depth 2 and the board camera at depth 3, both
		// disabled at the start; when both are on, the board draws over the result.
		Camera resultCam = MakeCamera("ResultCamera", 2000f, ResultLayer, 2, false);
		Transform result = SceneKit.Make("Result", null, new Vector3(0f, 2000f, 10f), "MG_Result", ResultLayer).transform;
		Text("title", result, 0f, 3.5f, "Result");
		Text("rewardLabel", result, -2f, 2f, "Reward (CP)");
		Transform infoPt = SceneKit.Make("pt_resultInfoBoxs", result, new Vector3(1.5f, 2f, 0f)).transform;
		Text("timeLabel", result, -2f, 1f, "Time");
		TextMesh resultTime = Text("time", result, 1.5f, 1f, "");
		GameObject newRecord = Text("NewRecord", result, 0f, 0f, "New Record!").gameObject;
		SceneKit.Add<MG_Result_ConfirmBtn>(Button("Confirm", result, -3f, -3f, "Confirm"));
		SceneKit.Add<MG_ReplayBtn>(Button("Replay", result, 0f, -3f, "Replay"));
		TopScoreBtn3D topBtn = SceneKit.Add<TopScoreBtn3D>(Button("TopScores", result, 3f, -3f, "Top Scores"), new { topScore3D = topScore });
		// Loads the block registered in Register under ResultInfoBlockPath, so Register must have
		// run before this scene is built; MG_Result gets its ResultInfoBlock as p_resultInfoBox.
		GameObject infoBlock = (GameObject)Resources.Load(ResultInfoBlockPath);
		SceneKit.Add<MG_Result>(result.gameObject, new {
			cam = resultCam, p_resultInfoBox = infoBlock.GetComponent<ResultInfoBlock>(), pt_resultInfoBoxs = infoPt, timeMesh = resultTime, newRecordObject = newRecord });

		// The final wiring of Racing_GameScene: every object above reaches the game only through
		// this Set.
		SceneKit.Set(game, new {
			audioListener = listener, startPoint = startPoint, camFocus = camFocus, wheelLeft = left, wheelRight = right, ingameUI = hud.gameObject,
			accelerometerCarControl = acc, topScoreBtn3D = topBtn, pauseMenu = menu.gameObject, lastLapObject = lastLap, whiteScreen = whiteScreen,
			carStats = stats, finishText = finish, meterMesh = speed, lapMesh = lap, timerMesh = timer, lap1TimerMesh = lapTime, bestTimerMesh = best,
			speedMeter = meter, speedMeter_secPos = meterSecPos, meterShadowMesh = speedShadow, lapShadowMesh = lapShadow, timerShadowMesh = timerShadow,
			lap1TimerShadowMesh = lapTimeShadow, bestTimerShadowMesh = bestShadow, checkPtMesh = checkPt, skyboxSunset = new Material(),
			highJumpScorePanel = highJump, longJumpScorePanel = longJump });
	}

	// A free-drive jump panel: icon, personal best and online best (with shadows), and the section panel that slides in
	// with the jump's score while the car is in the air.
	static FreeDriveHighScorePanel JumpPanel(string prefix, Transform hud, float y, Racing_GameScene game, FreeDriveScoreType type, float minimum)
	{
		GameObject panel = SceneKit.Make(prefix + "Panel", hud, new Vector3(5f, y, 0f));
		GameObject icon = SceneKit.Make("icon", panel.transform);
		icon.AddComponent<MeshRenderer>();
		// Only the prefix "highJump" gives "High Jump"; any other prefix gets "Long Jump".
		Text(prefix + "Title", panel.transform, -1f, 0.5f, prefix == "highJump" ? "High Jump" : "Long Jump");
		TextMesh best = Text(prefix + "Best", panel.transform, 0f, 0f, "");
		TextMesh online = Text(prefix + "Online", panel.transform, 1.5f, 0f, "---");
		// The section starts 8 units left of the panel, at HUD x -3.
		GameObject section = SceneKit.Make(prefix + "Section", panel.transform, new Vector3(-8f, 0f, 0f));
		GameObject sectionIcon = SceneKit.Make("sectionIcon", section.transform);
		sectionIcon.AddComponent<MeshRenderer>();
		TextMesh score = Text(prefix + "Score", section.transform, 0f, 0f, "");
		// icon is a fresh 64 x 64 texture, while icon_highScore and icon_sectionScore are the two
		// renderers made above; the section object doubles as scorePanelMoveOutAgent, and scores
		// get the suffix "m".
		return SceneKit.Add<FreeDriveHighScorePanel>(panel, new {
			racingGame = game, scoreType = type, icon = new Texture2D(64, 64), icon_highScore = icon.GetComponent<Renderer>(),
			icon_sectionScore = sectionIcon.GetComponent<Renderer>(), scoreMesh = score, scoreMesh_shadow = Text(prefix + "ScoreShadow", score.transform, 0f, 0f, ""),
			scoreMesh_personalBest = best, scoreMesh_personalBest_shadow = Text(prefix + "BestShadow", best.transform, 0f, 0f, ""),
			scoreMesh_online = online, scoreMesh_online_shadow = Text(prefix + "OnlineShadow", online.transform, 0f, 0f, "---"),
			sectionScorePanel = section.transform, scorePanelMoveOutAgent = section, suffix = "m", minimumScoreToShowSectionScorePanel = minimum });
	}

	// The info block that MG_Result instantiates at pt_resultInfoBoxs: the amount earned and its icon.
	static GameObject BuildResultInfoBlock()
	{
		// Given layer 11, so the result camera, whose mask is 1 << 11, can draw it.
		GameObject root = SceneKit.Make("ResultInfoBlock", null, Vector3.zero, null, ResultLayer);
		GameObject icon = SceneKit.Make("icon", root.transform, new Vector3(-0.8f, 0f, 0f));
		icon.AddComponent<MeshRenderer>();
		SceneKit.Add<ResultInfoBlock>(root, new {
			tm_description = Text("description", root.transform, 0f, 0f, ""), tm_description2 = Text("description2", root.transform, 0f, -0.5f, ""),
			r_icon = icon.GetComponent<Renderer>() });
		return root;
	}

	/// <summary>
	/// Orthographic and drawing only its one layer; depth orders it among the other cameras, and
	/// enabled sets whether it draws from the start.
	/// </summary>
	static Camera MakeCamera(string name, float y, int layer, int depth, bool enabled)
	{
		Camera cam = SceneKit.Make(name, null, new Vector3(0f, y, 0f)).AddComponent<Camera>();
		cam.orthographic = true;
		cam.cullingMask = 1 << layer;
		cam.depth = depth;
		cam.enabled = enabled;
		return cam;
	}

	static TextMesh Text(string name, Transform parent, float x, float y, string text)
	{
		// Every text and button label in this scene goes through SceneKit.FadingText rather than
		// SceneKit.Text.
		return SceneKit.FadingText(name, parent, new Vector3(x, y, 0f), text);
	}

	/// <summary>
	/// A button is a fading text with a 1.2 x 1 x 0.2 box added around it; the caller adds the
	/// behaviour component.
	/// </summary>
	static GameObject Button(string name, Transform parent, float x, float y, string label)
	{
		GameObject go = Text(name, parent, x, y, label).gameObject;
		SceneKit.Box(go, new Vector3(1.2f, 1f, 0.2f));
		return go;
	}
}
