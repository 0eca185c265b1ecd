// The popup templates that Popup3DManager loads ("prefab/Popup3D/<Popup3DTemplateType>"), built in code: a root with
// Popup3D and Popup3DTemplate; in its "content" box a fixed "title", one row a content ("content0"… filled by
// GetInstance, beside its fixed "label0"…) and an "OK" button (collider + Popup3D_OkBtn).
using UnityEngine;

public static class Popup3DPrefabs
{
	public static void Register()
	{
		Add(Popup3DTemplateType.LANDSCAPE, "Help", "");
		Add(Popup3DTemplateType.PORTRAIT, null, "", "");
		Add(Popup3DTemplateType.Race, "Race help: hold the wheels to steer, the brake to slow down; drift and turbo for speed. Pass the checkpoints in order.");
		Add(Popup3DTemplateType.TapJoyOffer, "Free CP", "CP earned");
		Add(Popup3DTemplateType.GreatDecorate, null, "", "");
		Add(Popup3DTemplateType.LevelUpCoin, "Level Up!", "Level", "Coins");
		Add(Popup3DTemplateType.LevelUpCoinAndCP, "Level Up!", "Level", "Coins", "CP");
		Add(Popup3DTemplateType.CompInfo, "Company Report", "Sales", "Units Sold", "Total Sales", "Total Units Sold", "Employees", "Ranking");
		Add(Popup3DTemplateType.MarketingPlanEnd, "Marketing Plan Complete", "Profit", "Coins", "Plan", "Car");
	}

	// rowLabels: one row a content ("" = no label beside it)
	static void Add(Popup3DTemplateType type, string title, params string[] rowLabels)
	{
		EngineHost.RegisterPrefab(Popup3DManager.TemplatePath + type, () => Build(type, title, rowLabels));
	}

	static GameObject Build(Popup3DTemplateType type, string title, string[] rowLabels)
	{
		GameObject root = SceneKit.Make("Popup3D_" + type, null, new Vector3(0f, 0f, -5f));
		Transform content = SceneKit.Make("content", root.transform).transform;
		if (title != null) {
			SceneKit.Text(SceneKit.Make("title", content, new Vector3(0f, 3f, 0f)), title);
		}
		TextMesh[] contents = new TextMesh[rowLabels.Length];
		for (int i = 0; i < rowLabels.Length; i++) {
			float y = 2.2f - i * 0.6f;
			if (rowLabels[i] != "") {
				SceneKit.Text(SceneKit.Make("label" + i, content, new Vector3(-2f, y, 0f)), rowLabels[i]);
			}
			contents[i] = SceneKit.Text(SceneKit.Make("content" + i, content, new Vector3(1f, y, 0f)), "");
		}
		SceneKit.Button("OK", content, new Vector3(0f, -3f, -0.1f), "OK", 2f).AddComponent<Popup3D_OkBtn>();

		Popup3DTemplate template = SceneKit.Add<Popup3DTemplate>(root, new { type = type, content = content, contents = contents });
		SceneKit.Add<Popup3D>(root, new { template = template });
		return root;
	}
}
