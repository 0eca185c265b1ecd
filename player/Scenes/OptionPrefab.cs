// "prefab/UI/Option3D", the options screen (OptionScreenManager.GetInstance): panel_normal with the Music / SFX / Graphic /
// Control toggles, Back and gui3D_btn_resetGame; the control panel (Touch, Tilt, the sensitivity slider, ControlBack);
// the reset dialog (Reset, CancelReset). It sits far above the scenes (3000 up), seen by its own camera.
using UnityEngine;
using static SceneKit;

/// <summary>
/// Builds the options screen as a prefab in code; Register only hands Build to EngineHost, so the
/// hierarchy is made when its path is requested, not at registration.
/// </summary>
public static class OptionPrefab
{
	public static void Register()
	{
		EngineHost.RegisterPrefab(OptionScreenManager.DefaultResourcesPath, Build);
	}

	static GameObject Build()
	{
		GameObject root = Make("Option3D", null, new Vector3(0f, 3000f, 0f));
		// The camera sits 10 units behind the root on local z with no rotation, so it looks along
		// +z at the panels; depth 20 draws it after cameras of lower depth, such as the race
		// scene's cameras at depths 1 to 3.
		Camera cam = Add<Camera>(Make("Camera", root.transform, new Vector3(0f, 0f, -10f)), new { depth = 20 });
		Transform normal = Make("panel_normal", root.transform).transform;
		Text(Make("title", normal, new Vector3(0f, 4f, 0f)), "Options");
		// The toggles step down one unit apart, at y 2.5, 1.5, 0.5 and -0.5, with the two plain
		// buttons below them at -1.5 and -3.
		Toggle("Music", normal, 2.5f, OptionScreenButtonType.Music, "On", "Off");
		Toggle("SFX", normal, 1.5f, OptionScreenButtonType.SFX, "On", "Off");
		Toggle("Graphic", normal, 0.5f, OptionScreenButtonType.Graphic, "Simple", "Fastest");
		GUI3D_ToggleButton control = Toggle("Control", normal, -0.5f, OptionScreenButtonType.Control, "Touch", "Acc");
		// Control is the one toggle with toggleOnTouch turned off; its label is brought in line by
		// ControlMode's act(), as the panel comment below says.
		control.toggleOnTouch = false;
		Button("gui3D_btn_resetGame", normal, new Vector3(0f, -1.5f, 0f), OptionScreenButtonType.GoToReset, "Reset Game");
		Button("Back", normal, new Vector3(0f, -3f, 0f), OptionScreenButtonType.Back, "Back");

		// the control panel: a tap on Touch or Tilt sets the mode, then ControlMode's act() brings the Control label in line
		GameObject panel = Make("ControlOptionPanel", root.transform, new Vector3(0f, 0f, -1f));
		// ControlMode gets no label or box here; it is only the shared OptionScreen_Btn that both
		// mode buttons are handed as btn_optionScreen.
		OptionScreen_Btn modeBtn = Add<OptionScreen_Btn>(Make("ControlMode", panel.transform), new { optionBtnType = OptionScreenButtonType.ControlMode });
		ModeButton("Touch", panel.transform, -2f, CarControlMode.Touch, modeBtn);
		// Tilt maps to CarControlMode.Acc, which the Control toggle labels "Acc".
		ModeButton("Tilt", panel.transform, 2f, CarControlMode.Acc, modeBtn);
		Text(Make("sensitivity", panel.transform, new Vector3(0f, -1f, 0f)), "Sensitivity");
		GameObject track = Make("Slider", panel.transform, new Vector3(0f, -2f, 0f));
		Box(track, new Vector3(4f, 0.5f, 0.1f));
		GameObject knob = Make("knob", track.transform);
		// startPt and endPt, at x -2 and 2, span the 4-wide track box and differ only in x;
		// defaultValue 1 is the midpoint of the 0.5 to 1.5 range.
		Add<GUI3D_SliderButton>(track, new { slider = knob, startPt = new Vector3(-2f, 0f, 0f), endPt = new Vector3(2f, 0f, 0f), defaultValue = 1, minValue = 0.5, maxValue = 1.5, axisIndex = 0 });
		Button("ControlBack", panel.transform, new Vector3(0f, -3.5f, 0f), OptionScreenButtonType.ControlBack, "Back");

		// With the camera looking along +z, the dialog at z -2 sits in front of the control panel
		// at -1, which sits in front of panel_normal at 0.
		GameObject dialog = Make("ResetGameDialog", root.transform, new Vector3(0f, 0f, -2f));
		Text(Make("message", dialog.transform, new Vector3(0f, 1f, 0f)), "Reset the game?\nLevel, cars, names and top scores will be lost.");
		Button("Reset", dialog.transform, new Vector3(-1.5f, -1f, 0f), OptionScreenButtonType.Reset, "Reset");
		Button("CancelReset", dialog.transform, new Vector3(1.5f, -1f, 0f), OptionScreenButtonType.CancelReset, "Cancel");

		OptionScreenManager osm = Add<OptionScreenManager>(root, new { cam, ControlOptionPanel = panel, ResetGameDialog = dialog, controlToggleBtn = control });
		// This runs after the manager exists and after every button is built, so each
		// OptionScreen_Btn under the root, ControlMode and the toggles included, gets osm; a
		// button made after this loop would not get it.
		foreach (OptionScreen_Btn b in root.GetComponentsInChildren<OptionScreen_Btn>()) b.osm = osm;
		return root;
	}

	/// <summary>
	/// Named like SceneKit.Button, this method hides that import inside the class, so the builders
	/// here call SceneKit.Button by its full name.
	/// </summary>
	static void Button(string name, Transform parent, Vector3 pos, OptionScreenButtonType type, string label)
	{
		Add<OptionScreen_Btn>(SceneKit.Button(name, parent, pos, label, 2.5f, 0.6f, 0.1f), new { optionBtnType = type });
	}

	// The toggle's TextMesh shows its state (On/Off, Simple/Fastest, Touch/Acc); the caption beside it names it.
	static GUI3D_ToggleButton Toggle(string name, Transform parent, float y, OptionScreenButtonType type, string on, string off)
	{
		Text(Make(name + "_caption", parent, new Vector3(-2.5f, y, 0f)), name);
		GameObject go = SceneKit.Button(name, parent, new Vector3(1f, y, 0f), on, 2f, 0.6f, 0.1f);
		GUI3D_ToggleButton t = Add<GUI3D_ToggleButton>(go, new { text = go.GetComponent<TextMesh>(), onLabel = on, offLabel = off });
		Add<OptionScreen_Btn>(go, new { optionBtnType = type });
		return t;
	}

	static void ModeButton(string name, Transform panel, float x, CarControlMode mode, OptionScreen_Btn modeBtn)
	{
		GameObject go = SceneKit.Button(name, panel, new Vector3(x, 1f, 0f), name, 2.5f, 1f, 0.1f);
		Add<ControlSelectBtn_3D>(go, new { btn_optionScreen = modeBtn, sceneName = "", carControlMode = mode });
	}
}
