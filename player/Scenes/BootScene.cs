// The boot scene "GameInitialization" (GameInitialization, the Prime31/Tapjoy manager objects that MainClass keeps, the
// quality setting, the ad controller that serves every scene) and the prefab "prefab/GlobalScript" that
// MainClass.sharedInstance instantiates: MainClass, CheckType, AssignItem, the profile bar (CP) and the car-name bar.
using UnityEngine;
using static SceneKit;

public static class BootScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("GameInitialization", Build);
		EngineHost.RegisterPrefab("prefab/GlobalScript", GlobalScript);
	}

	static void Build()
	{
		Add<QualityController>(Make("QualityController"));
		Add<AdController>(Make("AdController"));
		Add<TapjoyManager>(Make("TapjoyManager"));
		Add<StoreKitManager>(Make("StoreKitManager"));
		Add<GameInitialization>(Make("GameInitialization"));
	}

	static GameObject GlobalScript()
	{
		GameObject root = Make("GlobalScript");
		GameObject profileBar = Make("profileBar", root.transform, new Vector3(0f, 0f, 0f));
		Text(Make("cpLabel", profileBar.transform, new Vector3(5f, 4.6f, 10f)), "CP");
		TextMesh carPoint = Text(Make("carPoint", profileBar.transform, new Vector3(6f, 4.6f, 10f)), "");
		GameObject carNameBar = Make("carNameBar", root.transform);
		TextMesh carName = Text(Make("carName", carNameBar.transform, new Vector3(0f, 3.8f, 10f)), "");
		Add<MainClass>(root, new { profileBar, carNameBar, _carName = carName, carPoint });
		Add<CheckType>(root);
		Add<AssignItem>(root);
		return root;
	}
}
