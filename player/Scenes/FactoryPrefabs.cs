// The factory's list prefabs (CreateCarViewController instantiates them): the part page buttons, the part items, and the
// colour and sticker buttons. Every button is a GUI3DButton with a collider on a direct child of the prefab's root (the
// controller reads button.transform.parent). A part item answers on its `icon` and on its `background`; a level lock
// silences only the icon (UIButton.disableButton), so the background still says "Cannot buy this item".
using UnityEngine;
using static SceneKit;

public static class FactoryPrefabs
{
	public static void Register()
	{
		EngineHost.RegisterPrefab("prefab/Icon/CarItemPageButton", PageButton);
		EngineHost.RegisterPrefab("prefab/Icon/CarItemButton", ItemButton);
		EngineHost.RegisterPrefab("prefab/icon/ColorMenuButton", () => PaintButton("ColorMenuButton"));
		EngineHost.RegisterPrefab("prefab/icon/StickerMenuButton", () => PaintButton("StickerMenuButton"));
	}

	static GameObject PageButton()
	{
		GameObject root = Make("CarItemPageButton");
		GameObject pageicon = Gui3DButton("pageicon", root.transform, default, null, 1.6f, 1f, 0.1f);
		pageicon.AddComponent<MeshRenderer>();
		Add<CarItemPageButton>(root, new { pageicon, typeIconOff = new Texture2D[8], typeIconOn = new Texture2D[8] });
		return root;
	}

	static GameObject ItemButton()
	{
		GameObject root = Make("CarItemButton");
		GameObject background = Gui3DButton("background", root.transform, new Vector3(0f, 0f, 0.1f), null, 3.6f, 3.6f, 0.1f);
		background.AddComponent<MeshRenderer>();
		GameObject icon = Gui3DButton("icon", root.transform, default, null, 2.4f, 2.4f, 0.1f);
		icon.AddComponent<MeshRenderer>();
		GameObject lockIcon = Make("lockIcon", root.transform, new Vector3(0f, 0f, -0.1f));
		Text(lockIcon, "Locked");
		GameObject[] slots = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			slots[i] = Make("partsSlot" + i, root.transform, new Vector3(-1.2f + 0.6f * i, -1.5f, -0.1f));
			slots[i].AddComponent<MeshRenderer>();
		}
		GameObject coinIcon = Make("coinIcon", root.transform, new Vector3(-0.8f, 1.4f, -0.1f));
		GameObject cpIcon = Make("cpIcon", root.transform, new Vector3(0.8f, 1.4f, -0.1f));
		TextMesh coinText = Text(Make("coinText", coinIcon.transform, new Vector3(0.3f, 0f, 0f)), "");
		TextMesh cpText = Text(Make("cpText", cpIcon.transform, new Vector3(0.3f, 0f, 0f)), "");
		Add<CarItemButton>(root, new {
			icon, lockIcon, partsSlot = slots, iconBackground = background, coinText, cpText, coinIcon, cpIcon,
			partsSlotTextureActive = new Texture2D[5], partsSlotTextureNormal = new Texture2D[5]
		});
		return root;
	}

	// A colour or sticker: its swatch "btn", and its coin and CP prices (each shown twice, plain and shadowed).
	static GameObject PaintButton(string name)
	{
		GameObject root = Make(name);
		Gui3DButton("btn", root.transform, default, null, 1.8f, 1.8f, 0.1f).AddComponent<MeshRenderer>();
		GameObject coin3d = Make("coin3d", root.transform, new Vector3(-0.5f, -0.8f, -0.1f));
		GameObject cp3d = Make("cp3d", root.transform, new Vector3(0.5f, -0.8f, -0.1f));
		Add<ColorIconType>(root, new {
			coinPrice = Text(Make("coinPrice", coin3d.transform), ""), coinPirceBlack = Text(Make("coinPriceBlack", coin3d.transform), ""),
			cpPrice = Text(Make("cpPrice", cp3d.transform), ""), cpPriceBlack = Text(Make("cpPriceBlack", cp3d.transform), ""),
			coin3d, cp3d
		});
		return root;
	}
}
