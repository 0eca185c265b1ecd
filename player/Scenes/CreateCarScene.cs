// The factory scene "CreateCar" (CreateCarViewController): the car on its turning stage before the office building, the
// main camera that the controller moves (Center, Left, Full), and a 3-D interface seen by its own orthographic camera
// (10 units high, 15 wide, far from the car) in six panels: Left (Back, the car's and the item's power, creativity and
// appearance), Right (FactoryRightPanel: Paint, the Colour/Sticker tabs and their list), Bottom (the eight part pages
// and the item list), Center (price and Buy), FullScreen, CP (+CP); the Save / Without save / Cancel dialog and the
// purchase dialogs. Page buttons are "pageicon" #1 Body … #8 Pipe; items "icon"/"background" in list order (on the
// pages after Wheel the first item is the empty one, which removes the part); colours and stickers "btn".
using UnityEngine;
using static SceneKit;

public static class CreateCarScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("CreateCar", Build);
	}

	static void Build()
	{
		Vector3 center = new Vector3(0f, 2.5f, -9f);
		Make("Main Camera", null, center, "MainCamera").AddComponent<Camera>();
		Camera uiCam = Make("UICamera", null, new Vector3(1000f, 0f, -10f)).AddComponent<Camera>();
		Set(uiCam, new { orthographic = true, orthographicSize = 5f, depth = 1f });
		AddFingerManager(uiCam);
		Make("Building", null, new Vector3(0f, 0f, 15f)).AddComponent<CreatePlayerBuilding>();
		GameObject stage = Make("stage");

		Transform ui = Make("UI", null, new Vector3(1000f, 0f, 0f)).transform;
		PurchaseDialogs.Add(ui);
		Transform[] panels = new Transform[6];
		string[] panelNames = { "LeftPanel", "RightPanel", "BottomPanel", "CenterPanel", "FullScreenPanel", "CPPanel" };
		for (int i = 0; i < 6; i++) {
			panels[i] = Make(panelNames[i], ui).transform;
		}
		// The positions the panels take in the car-item mode (first) and the paint mode (second); full screen shows
		// the FullScreen panel at its first one. The right panel's are computed from the screen (FactoryRightPanel).
		Vector3[] first = new Vector3[6];
		Vector3[] second = { new Vector3(-4f, 0f, 0f), Vector3.zero, new Vector3(0f, -3f, 0f), new Vector3(-3f, 0f, 0f), new Vector3(0f, -10f, 0f), Vector3.zero };
		panels[4].localPosition = second[4];
		Add<FactoryRightPanel>(panels[1].gameObject);

		Transform left = panels[0];
		GameObject backButton = Gui3DButton("backButton", left, new Vector3(-6.4f, 4.3f, 0f), "Back");
		Transform itemInfo = Make("itemInfo", left, new Vector3(-6f, -0.6f, 0f)).transform;

		Transform right = panels[1];
		GameObject paintButton = Gui3DButton("paintButton", right, new Vector3(0.5f, 0f, 0f), "Paint");
		GameObject paintButtonIcon = Make("paintButtonIcon", paintButton.transform, new Vector3(0f, 0.6f, 0f));
		paintButtonIcon.AddComponent<MeshRenderer>();
		GameObject colorTabButton = Gui3DButton("colorTabButton", right, new Vector3(2f, 4.3f, 0f), "Colour");
		GameObject textureTabButton = Gui3DButton("textureTabButton", right, new Vector3(4.2f, 4.3f, 0f), "Sticker");
		Transform colorScrollBar = Make("colorScrollBar", right, new Vector3(3.2f, 3.6f, 0f)).transform;

		Transform bottom = panels[2];
		Transform menuItemBar = Make("menuItemBar", bottom, new Vector3(0f, -4.4f, 0f)).transform;
		GameObject scrollBarBk = Make("scrollBarBk", bottom, new Vector3(0f, -2.4f, 0.5f));
		Box(scrollBarBk, new Vector3(15f, 2.8f, 0.1f));
		Transform itemScrollBar = Make("itemScrollBar", bottom, new Vector3(-7.5f, -2.4f, 0f)).transform;

		Transform centerPanel = panels[3];
		GameObject buyPanel = Make("buyPanel", centerPanel, new Vector3(5.6f, -0.2f, 0f));
		GameObject buyButton = Gui3DButton("buyButton", buyPanel.transform, Vector3.zero, "Buy");
		GameObject totalBar = Make("totalBar", centerPanel, new Vector3(5.6f, 0.8f, 0f));
		GameObject totalCoin = Make("totalCoin", totalBar.transform, new Vector3(-0.8f, 0f, 0f));
		GameObject totalCP = Make("totalCP", totalBar.transform, new Vector3(0.8f, 0f, 0f));

		GameObject addCPButton = Gui3DButton("addCPButton", panels[5], new Vector3(3.6f, 4.3f, 0f), "+CP");

		GameObject rotateCar = Make("rotateCar", ui, new Vector3(-1.5f, 1f, 1f));
		Box(rotateCar, new Vector3(9f, 5.5f, 0.1f));

		GameObject backDialog = Make("backDialog", ui, new Vector3(0f, 0f, -2f));
		Text(Make("title", backDialog.transform, new Vector3(0f, 1.5f, 0f)), "Save your car?");
		GameObject backSaveButton = Gui3DButton("backSaveButton", backDialog.transform, new Vector3(-2.5f, 0f, 0f), "Save");
		GameObject backWithoutSaveButton = Gui3DButton("backWithoutSaveButton", backDialog.transform, new Vector3(0f, 0f, 0f), "Without save");
		GameObject backCancelButton = Gui3DButton("backCancelButton", backDialog.transform, new Vector3(2.5f, 0f, 0f), "Cancel");
		backDialog.SetActiveRecursively(false);

		Add<CreateCarViewController>(Make("CreateCarViewController"), new {
			backButton, buyButton, buyPanel, totalBar, totalCoin, totalCP, menuItemBar, scrollBarBk, itemScrollBar, colorScrollBar,
			priceLabelCoin = Text(Make("priceLabelCoin", totalCoin.transform), ""),
			priceLabelCP = Text(Make("priceLabelCP", totalCP.transform), ""),
			emptyItem = new Texture2D(64, 64), rotateCar, stage, paintButton, paintButtonIcon, colorTabButton, textureTabButton,
			addCPButton, backDialog, backSaveButton, backWithoutSaveButton, backCancelButton,
			carPower = Text(Make("carPower", left, new Vector3(-6f, 2.4f, 0f)), ""),
			carCreative = Text(Make("carCreative", left, new Vector3(-6f, 1.8f, 0f)), ""),
			carAppear = Text(Make("carAppear", left, new Vector3(-6f, 1.2f, 0f)), ""),
			itemPower = Text(Make("itemPower", itemInfo), ""),
			itemCreative = Text(Make("itemCreative", itemInfo, new Vector3(0f, -0.6f, 0f)), ""),
			itemAppear = Text(Make("itemAppear", itemInfo, new Vector3(0f, -1.2f, 0f)), ""),
			itemInfo = itemInfo.gameObject, panels, panelFirstPoss = first, panelSecondPoss = second,
			cameraPoss = new[] { center, center + new Vector3(2.5f, 0f, 0f), center + new Vector3(0f, -0.5f, 2f) },
			camFarPos = center, camNearPos = center + new Vector3(0f, -1f, 4f), scaleTocamDisRadio = 2f, camDisScale = 1f,
			changeDMAnimationDuration = 0.5f
		});
	}
}
