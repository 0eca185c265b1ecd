// Scene "Tour" (the Tour script): the car on a path in an environment, looked at by an orbit camera (tour)
// or by the path's own camera with the closing credits (commercial). Also the prefabs Tour loads: the environment
// prefab/Environment/env_0, the paths prefab/CarPath/carPath_c_0 and carPath_t_0 (the CarPath_* markers; CarPathInfo on
// the commercial one) and the car's shadow prefab/carShadow. The buttons and credits are seen by a UI camera (layer 5).
using UnityEngine;
using static SceneKit;

public static class TourScene
{
	public static void Register()
	{
		// Registers the scene and the four prefabs it loads by path, so every path string here
		// must match the one Tour asks for.
		EngineHost.RegisterScene("Tour", Build);
		EngineHost.RegisterPrefab("prefab/Environment/env_0", Environment);
		// The "c" path is built as the commercial one, with CarPathInfo and the two cameras; the
		// "t" path gets only the car and wheels.
		EngineHost.RegisterPrefab("prefab/CarPath/carPath_c_0", () => CarPath("carPath_c_0", true));
		EngineHost.RegisterPrefab("prefab/CarPath/carPath_t_0", () => CarPath("carPath_t_0", false));
		// The shadow is only an empty object with a MeshRenderer.
		EngineHost.RegisterPrefab("prefab/carShadow", () => { GameObject go = Make("carShadow"); go.AddComponent<MeshRenderer>(); return go; });
	}

	static void Build()
	{
		GameObject main = Make("Main Camera", null, new Vector3(0f, 3f, -8f), "MainCamera");
		main.transform.eulerAngles = new Vector3(20f, 30f, 0f);
		// Every layer but UiLayer, so the buttons and credits are drawn only by the UI camera.
		Add<Camera>(main, new { cullingMask = ~(1 << UiLayer) });
		TouchOrbit orbit = Add<TouchOrbit>(main);
		Camera ui = UiCamera();
		AddFingerManager(ui);

		// Under the UI camera's transform, so the credit stays fixed on screen 10 units in front
		// of that camera.
		GameObject credit = Make("credit", ui.transform, new Vector3(0f, -3f, 10f));
		// Half a unit behind the texts, so the texts draw in front of the background.
		GameObject background = Make("background", credit.transform, new Vector3(0f, 0f, 0.5f));
		background.AddComponent<MeshRenderer>();
		GameObject texts = Make("texts", credit.transform);
		Tour_Credit tourCredit = Add<Tour_Credit>(credit, new
		{
			background, container_texts = texts,
			tm_companyName = FadingText("creditCompanyName", texts.transform, new Vector3(0f, 0.6f, 0f), ""),
			tm_carName = FadingText("creditCarName", texts.transform, new Vector3(0f, -0.4f, 0f), "")
		});
		// The credit is built and wired while active, then starts hidden.
		credit.active = false;

		GameObject reset = Button("btn_reset", ui.transform, new Vector3(-6f, 4f, 10f), "Reset");
		Add<Tour_ResetBtn>(reset, new { touchOrbit = orbit });
		Button("Btn_TakePhoto", ui.transform, new Vector3(6f, 4f, 10f), "Photo").AddComponent<Btn_TakePhoto>();
		Add<MG_QuitBtn>(Button("btn_quit", ui.transform, new Vector3(6f, -4f, 10f), "Quit"), new { toLevel = "Garage" });

		// Tour gets the same orbit and reset button that Tour_ResetBtn holds, so both act on one
		// camera.
		Add<Tour>(Make("Tour"), new { exitLevel = "Garage", btn_reset = reset, touchOrbit = orbit, tourCredit });
	}

	// The ground and a billboard to the side (a thing to photograph).
	static GameObject Environment()
	{
		GameObject root = Make("env_0");
		// A 1-unit-thick box centred at y -0.5 puts the ground's top face at y 0.
		Box(Make("ground", root.transform, new Vector3(0f, -0.5f, 0f), null, LayerMask.NameToLayer("Ground")), new Vector3(200f, 1f, 200f));
		GameObject billboard = Make("billboard", root.transform, new Vector3(6f, 2f, 10f));
		Box(billboard, new Vector3(4f, 3f, 0.2f));
		billboard.AddComponent<Achievement_BeingSnapped>();
		return root;
	}

	// The car rides CarPath_CarBody; the ghost wheels beside it turn as the path's animation would (none plays here).
	static GameObject CarPath(string name, bool commercial)
	{
		GameObject root = Make(name);
		GameObject body = Make("CarBody", root.transform);
		body.AddComponent<CarPath_CarBody>();
		GameObject front = Make("WheelFront", body.transform, new Vector3(0f, 0.4f, 1.3f));
		front.AddComponent<CarPath_CarWheelFront>();
		Make("WheelFront_Rotation", front.transform).AddComponent<CarPath_CarWheelFront_Rotation>();
		Make("WheelBack_Rotation", body.transform, new Vector3(0f, 0.4f, -1.3f)).AddComponent<CarPath_CarWheelBack_Rotation>();
		if (commercial) {
			root.AddComponent<CarPathInfo>();
			// Both path cameras face yaw 214; the big-wheel one sits half a unit higher and
			// pitches 4 degrees more.
			GameObject small = Make("Cam_SmallWheel", root.transform, new Vector3(4f, 1.5f, 6f));
			small.transform.eulerAngles = new Vector3(8f, 214f, 0f);
			small.AddComponent<CarPath_Cam_SmallWheel>();
			GameObject big = Make("Cam_BigWheel", root.transform, new Vector3(4f, 2f, 6f));
			big.transform.eulerAngles = new Vector3(12f, 214f, 0f);
			big.AddComponent<CarPath_Cam_BigWheel>();
		}
		return root;
	}
}
