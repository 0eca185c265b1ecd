// Scene "FrontPage": only a redirect; FrontPage.Awake sends the player on to the Garage (its other fields are unused).
using UnityEngine;

public static class FrontPageScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("FrontPage", () => SceneKit.Make("FrontPage").AddComponent<FrontPage>());
	}
}
