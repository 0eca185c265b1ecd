// Scene "Tutorial" (no LoadLevel in the game leads there; `load Tutorial`): TutorialScreenController with three pages and
// the Exit / Play / Skip / Next / Previous buttons (Exit goes back to "TitleScreen", Play and Skip go on to "Garage");
// the scene's help button (Btn_SceneTutorial, "Help_Tutorial") and one with its own id on the last page; the ad
// controller and a Tapjoy banner (the ad switches are off: nothing is shown).
using UnityEngine;
using static SceneKit;

public static class TutorialScene
{
	static readonly string[] pages =
	{
		"Build a car in the factory:\nchoose a body, wheels and parts, then paint it.",
		"Run marketing plans with your cars\nto earn coins and experience.",
		"Race your cars on the lap tracks\nand beat the top scores.",
	};

	public static void Register()
	{
		EngineHost.RegisterScene("Tutorial", Build);
	}

	static void Build()
	{
		Camera cam = Add<Camera>(Make("Main Camera", null, new Vector3(0f, 0f, -10f), "MainCamera"));
		AddFingerManager(cam);
		GameObject banner = Make("TapjoyBanner");
		Add<TapjoyBanner>(banner, new { tapjoyCamera = Add<Camera>(Make("TapjoyCamera", banner.transform), new { enabled = false }) });

		GameObject ctl = Make("TutorialScreenController");
		var pageObjs = new GameObject[pages.Length];
		for (int i = 0; i < pages.Length; i++)
		{
			pageObjs[i] = Make("page" + i, ctl.transform);
			TextMesh text = Text(Make("text", pageObjs[i].transform, new Vector3(0f, 1f, 0f)), pages[i]);
			bool last = i == pages.Length - 1;
			Add<TutorialScreen>(pageObjs[i], new { tutorialText = new[] { pages[i] }, textbox = new[] { text }, preSence = true, playGame = last, skip = !last, ntPage = !last, prePage = i > 0, scaleSize = 1 });
		}
		AddHelpButton(pageObjs[pages.Length - 1].transform, new Vector3(4f, 3f, 0f), "Help_Race").name = "btn_help_race";
		AddHelpButton(null, new Vector3(4f, 4f, 0f), "");

		var c = Add<TutorialScreenController>(ctl, new { pageOfTutor = pageObjs, preSenceName = "TitleScreen", gameSenceName = "Garage" });
		Set(c, new
		{
			previousSence = Button("btn_exit", ButtonType.exit, c, -4f, 3f, "Exit", out c.backText),
			playGameSence = Button("btn_play", ButtonType.playGame, c, 4f, -3f, "Play", out c.playText),
			skipIcon = Button("btn_skip", ButtonType.skip, c, 4f, -2f, "Skip", out c.skipText),
			nextPage = Button("btn_next", ButtonType.nextPage, c, 2f, -3f, "Next", out c.ntPageText),
			previousPage = Button("btn_previous", ButtonType.prePage, c, -2f, -3f, "Previous", out c.prePageText),
		});
	}

	static GameObject Button(string name, ButtonType type, TutorialScreenController c, float x, float y, string label, out TextMesh text)
	{
		GameObject go = SceneKit.Button(name, c.transform, new Vector3(x, y, 0f), label, 1.8f, 0.8f, 0.1f);
		text = go.GetComponent<TextMesh>();
		Add<TutorialButton>(go, new { btntype = type, tscontroller = c });
		return go;
	}

	// A "?" button that shows the help popup "Help_<scene>" (customId "") or customId; the scene needs a FingerManager.
	static GameObject AddHelpButton(Transform parent, Vector3 localPosition, string customId)
	{
		GameObject go = SceneKit.Button("btn_help", parent, localPosition, "?", 0.8f, 0.8f, 0.1f);
		return Add<Btn_SceneTutorial>(go, new { customTutorialID = customId, popupTemplateType = Popup3DTemplateType.LANDSCAPE }).gameObject;
	}
}
