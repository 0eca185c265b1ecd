// The legacy player screens (no LoadLevel in the main flow leads there; `load SelectPlayer`, `load CreatePlayer`):
// GUITexture buttons with UIButton, told apart by their tags as SelectPlayer.cs and CreatePlayer.cs read them.
// The delete / create popup's textures have no size until the code gives them one.
using UnityEngine;
using static SceneKit;

public static class LegacyScenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("SelectPlayer", BuildSelect);
		EngineHost.RegisterScene("CreatePlayer", BuildCreate);
	}

	static void BuildSelect()
	{
		Add<ResolutionControl>(Make("ResolutionControl"));
		Add<SelectPlayer>(Make("SelectPlayer"), new
		{
			lockscreen = Tex("lockscreen", null, 0f, 0f, 0f, 0f),
			popUpScreen = Tex("popUpScreen", null, 0f, 0f, 0f, 0f),
			back = Tex("back", "back", 0.02f, 0.88f, 120f, 60f),
			player = Tex("player", "player", 0.4f, 0.45f, 200f, 100f),
			deleteIcon = Tex("delete", "delete", 0.7f, 0.45f, 60f, 60f),
			cancelIcon = Tex("cancel", "cancelUI", 0.8f, 0.75f, 0f, 0f),
			confrimIcon = Tex("confirm", "player", 0.4f, 0.25f, 0f, 0f),
			playername = Label("playername", 0.45f, 0.5f),
			deleteText = Label("deleteText", 0.4f, 0.6f),
		});
	}

	static void BuildCreate()
	{
		Add<CreatePlayer>(Make("CreatePlayer"), new
		{
			backButton = Tex("back", "back", 0.02f, 0.88f, 120f, 60f),
			saveButton = Tex("save", "saveUI", 0.45f, 0.2f, 150f, 70f),
			playername = "",
		});
	}

	// A GUITexture at viewport (x, y) with a pixel size; a tag makes it a button.
	static GUITexture Tex(string name, string tag, float x, float y, float w, float h)
	{
		GameObject go = Make(name, null, new Vector3(x, y, 0f), tag);
		GUITexture gt = Add<GUITexture>(go, new { pixelInset = new Rect(0f, 0f, w, h) });
		if (tag != null) go.AddComponent<UIButton>();
		return gt;
	}

	static GUIText Label(string name, float x, float y)
	{
		return Add<GUIText>(Make(name, null, new Vector3(x, y, 0f)), new { text = "" });
	}
}
