// The car part prefabs that Unity would have as assets: one for every item's itempath in XML/type0..8 (read from the
// data the game ships, so the two never disagree), each built in code with what CarObject, CarFactory.makeCarDrivable,
// CarControl and Wheel read. The part type is the file's number (CarPartType), the item index its place in the file.
using System.Xml;
using UnityEngine;

public static class CarPartPrefabs
{
	public static void Register()
	{
		for (int type = 0; type < 9; type++) {
			TextAsset data = Resources.Load("XML/type" + type) as TextAsset;
			if (data == null) {
				continue;
			}
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(data.text);
			XmlNodeList items = doc.GetElementsByTagName("SDItem");
			for (int index = 0; index < items.Count; index++) {
				XmlNode node = items[index]["itempath"];
				string path = node == null ? "" : node.InnerText.Trim();
				if (path != "") {
					CarPartType cpt = (CarPartType)type;
					int itemIndex = index;
					string name = path.Substring(path.LastIndexOf('/') + 1);
					EngineHost.RegisterPrefab(path, () => Build(cpt, itemIndex, name));
				}
			}
		}
	}

	static GameObject Build(CarPartType cpt, int itemIndex, string name)
	{
		GameObject root = new GameObject(name);
		if (cpt == CarPartType.Background) {
			root.AddComponent<MeshRenderer>();
			return root;
		}
		root.AddComponent<CarSpecModifier>();
		switch (cpt) {
		case CarPartType.Body:
			BuildBody(root, itemIndex);
			break;
		case CarPartType.Wheel:
			BuildWheel(root, itemIndex == 1 ? 0.6f : 0.4f);
			break;
		case CarPartType.Asset:
			root.AddComponent<CarAsset>();
			Mesh(root);
			break;
		case CarPartType.Pipe:
			Emitter(root, "flame", new Vector3(0f, 0f, -0.2f));
			root.AddComponent<Pipe>();
			Mesh(root);
			break;
		default:
			Mesh(root);
			break;
		}
		return root;
	}

	// Body: the physics and sound of the car on the root (its collider on layer "body"), the painted mesh, the rear
	// point and the place markers as children (the drivable clone drops its children). Bodies differ in how many places
	// they offer for each item part: 2 on body 0, then 3, 1, 2, 3 … (the factory shows at most 5).
	static void BuildBody(GameObject root, int itemIndex)
	{
		root.layer = LayerMask.NameToLayer("body");
		root.AddComponent<CarBody>().engineDriveLayout = EngineDriveLayout.YYPP;
		root.AddComponent<MassControl>().massCenter = new Vector3(0f, -0.2f, 0f);
		root.AddComponent<CarAudioController>();
		root.AddComponent<ChangeTexture>();
		SceneKit.Box(root, new Vector3(1.8f, 0.8f, 4f)).center = new Vector3(0f, 0.7f, 0f);
		Mesh(root);
		SceneKit.Make("pt_rear", root.transform, new Vector3(0f, 0.5f, -2.1f)).AddComponent<CarRearPoint>();

		Place(root, CarSlotType.FLWheel, new Vector3(-0.85f, 0.4f, 1.3f));
		Place(root, CarSlotType.FRWheel, new Vector3(0.85f, 0.4f, 1.3f));
		Place(root, CarSlotType.BLWheel, new Vector3(-0.85f, 0.4f, -1.3f));
		Place(root, CarSlotType.BRWheel, new Vector3(0.85f, 0.4f, -1.3f));
		int places = 1 + (itemIndex + 1) % 3;
		for (int p = 0; p < places; p++) {
			float x = (p - (places - 1) * 0.5f) * 0.5f;
			Place(root, CarSlotType.FItem, new Vector3(x, 0.6f, 2.05f));
			Place(root, CarSlotType.BItem, new Vector3(x, 0.7f, -2.05f));
			Place(root, CarSlotType.TItem, new Vector3(x, 1.15f, -0.2f));
			Place(root, CarSlotType.SItem, new Vector3(0.92f, 0.7f, x * 2f));
			Place(root, CarSlotType.Asset, new Vector3(x, 1.15f, -1.2f));
			Place(root, CarSlotType.Pipe, new Vector3(0.4f + x, 0.35f, -2.1f));
		}
	}

	// Wheel: Wheel and its WheelCollider, the turning mesh beside it (same local position), the skid point, the skid
	// smoke and flame emitters, and the skid mark trail it instantiates (an asset of its own).
	static void BuildWheel(GameObject root, float radius)
	{
		Wheel wheel = root.AddComponent<Wheel>();
		wheel.wc = SceneKit.Make("collider", root.transform, Vector3.zero).AddComponent<WheelCollider>();
		wheel.wc.radius = radius;
		wheel.wc.suspensionDistance = 0.2f;
		wheel.wheelBodyTransform = Mesh(root).transform;
		wheel.pt_skidRenderer = SceneKit.Make("pt_skid", root.transform, new Vector3(0f, -radius, 0f)).transform;
		wheel.skidSmoke = Emitter(root, "skidSmoke", new Vector3(0f, -radius, 0f));
		wheel.flame = Emitter(root, "flame", Vector3.zero);

		GameObject skid = new GameObject("SkidMark");
		skid.AddComponent<TrailRenderer>().material.color = new Color(0f, 0f, 0f, 0.8f);
		skid.AddComponent<SkidmarkTrail>();
		wheel.prefab_skidRenderer = skid;
	}

	static GameObject Mesh(GameObject parent)
	{
		GameObject go = SceneKit.Make("mesh", parent.transform, Vector3.zero);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static ParticleEmitter Emitter(GameObject parent, string name, Vector3 localPosition)
	{
		ParticleEmitter emitter = SceneKit.Make(name, parent.transform, localPosition).AddComponent<ParticleEmitter>();
		emitter.emit = false;
		return emitter;
	}

	static void Place(GameObject body, CarSlotType slotType, Vector3 localPosition)
	{
		GameObject go = SceneKit.Make(slotType.ToString(), body.transform, localPosition);
		go.AddComponent<CarItemPlace>().slotType = slotType;
	}
}
