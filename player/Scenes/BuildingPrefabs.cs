// The office building prefabs: one model for every prefabPath in XML/building (read from the data the game ships), with
// the signs that CreatePlayerBuilding writes the player's name on, and the shop's list item "prefab/icon/BuildingButton"
// that BuildingViewController fills: "icon" (texture, collider + GUI3DButton), "price/coin icon/coin" and
// "price/cp icon/cp" (TextMesh), "lock", "bk off" (the highlight hidden while selected).
using System.Xml;
using UnityEngine;

public static class BuildingPrefabs
{
	public static void Register()
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(((TextAsset)Resources.Load("XML/building")).text);
		foreach (XmlNode node in doc.GetElementsByTagName("prefabPath")) {
			string path = node.InnerText.Trim();
			EngineHost.RegisterPrefab(path, () => Model(path.Substring(path.LastIndexOf('/') + 1)));
		}
		EngineHost.RegisterPrefab("prefab/icon/BuildingButton", Button);
	}

	static GameObject Model(string name)
	{
		GameObject root = SceneKit.Make(name);
		root.AddComponent<MeshRenderer>();
		GameObject sign = SceneKit.Make("sign", root.transform, new Vector3(0f, 2f, -1f));
		SceneKit.Add<BuildingName>(root, new { buildingName = new[] { SceneKit.Text(sign, "") } });
		return root;
	}

	static GameObject Button()
	{
		GameObject root = SceneKit.Make("BuildingButton");
		SceneKit.Gui3DButton("icon", root.transform, default, null, 3f, 3f).AddComponent<MeshRenderer>();
		Transform price = SceneKit.Make("price", root.transform, new Vector3(0f, -1.2f, -0.1f)).transform;
		SceneKit.Text(SceneKit.Make("coin", SceneKit.Make("coin icon", price, new Vector3(-0.6f, 0f, 0f)).transform), "");
		SceneKit.Text(SceneKit.Make("cp", SceneKit.Make("cp icon", price, new Vector3(0.6f, 0f, 0f)).transform), "");
		SceneKit.Make("lock", root.transform, new Vector3(0f, 0f, -0.2f));
		SceneKit.Make("bk off", root.transform, new Vector3(0f, 0f, 0.1f));
		return root;
	}
}
