// Scene "TitleScreen": the company's title screen. TitleScreen_Manager with its title buttons (TitleScreen_Btn, messagee =
// the manager), the name dialog and its warning, the purchase kit, the office building (CreatePlayerBuilding) and the
// building shop (BuildingViewController, on its own object: GUI3DButton's delegate gets its calls by SendMessage).
// The shop's panel sits below the screen until Building slides it in; its buttons stay active, as in Unity.
using UnityEngine;
using static SceneKit;

public static class TitleScreenScene
{
	const string CarPath = "prefab/TitleScreen/TitleCarPath";   // the decorative car that drives past (p_carPaths)

	public static void Register()
	{
		EngineHost.RegisterScene("TitleScreen", Build);
		EngineHost.RegisterPrefab(CarPath, () => {
			GameObject path = Make("TitleCarPath");
			Make("car", path.transform).AddComponent<MeshRenderer>();
			return path;
		});
	}

	static void Build()
	{
		Camera cam = Add<Camera>(Make("Main Camera", null, new Vector3(0f, 0f, -10f), "MainCamera"), new { orthographic = true, orthographicSize = 5f });
		AddFingerManager(cam);
		GameObject ui = Make("UI");
		Transform building = Make("PlayerBuilding", null, new Vector3(0f, -1f, 10f)).transform;
		building.gameObject.AddComponent<CreatePlayerBuilding>();
		Transform carContainer = Make("carContainer", null, new Vector3(-8f, -3f, 8f)).transform;

		// The title's buttons: panels[1] (menu) and panels[2] (top bar) slide away while the shop is open.
		GameObject manager = Make("TitleScreen_Manager");
		Transform menu = Make("MenuPanel", ui.transform).transform, top = Make("TopPanel", ui.transform).transform;
		GameObject office = TitleButton("btn_office", menu, new Vector3(0f, -1f, 0f), TitleBtnType.Play, null, manager);
		TextMesh playText = Text(Make("playText", office.transform, new Vector3(0f, 0f, -0.1f)), "");
		GameObject buildingButton = TitleButton("buildingButton", menu, new Vector3(-3f, -2.5f, 0f), TitleBtnType.Building, "Building", manager);
		GameObject reportButton = TitleButton("compReportButton", menu, new Vector3(0f, -2.5f, 0f), TitleBtnType.Report, "Report", manager);
		TitleButton("btn_options", menu, new Vector3(3f, -2.5f, 0f), TitleBtnType.Option, "Options", manager);
		TitleButton("btn_gameCenter", menu, new Vector3(-3f, -4f, 0f), TitleBtnType.GameCenter, "Game Center", manager);
		TitleButton("btn_moreGames", menu, new Vector3(0f, -4f, 0f), TitleBtnType.MoreGame, "More Games", manager);
		TitleButton("btn_back", top, new Vector3(-6f, 4.2f, 0f), TitleBtnType.Back, "Back", manager);
		TitleButton("btn_buyCP", top, new Vector3(3f, 4.2f, 0f), TitleBtnType.BuyCP, "Buy CP", manager);

		// The name dialog (the label is the field: tapping it opens the keyboard again) and its warning.
		GameObject nameDialog = Dialog("enterNameDialog", ui.transform, "Enter your name", new Vector3(0f, 0f, -2f));
		GameObject nameField = Gui3DButton("enterNameBtn", nameDialog.transform, new Vector3(0f, 0.5f, -0.1f), null, 5f);
		TextMesh nameLabel = Text(Make("enterNameLabel", nameField.transform, new Vector3(0f, 0f, -0.1f)), "");
		GameObject nameConfirm = Gui3DButton("enterNameConfirmButton", nameDialog.transform, new Vector3(-1.5f, -1.5f, -0.1f), "Confirm");
		GameObject nameCancel = Gui3DButton("enterNameCancelButton", nameDialog.transform, new Vector3(1.5f, -1.5f, -0.1f), "Cancel");
		GameObject warning = Dialog("warningDialog", ui.transform, "Please enter your name.", new Vector3(0f, 0f, -2f));
		GameObject warningOK = Gui3DButton("warningConfirmButton", warning.transform, new Vector3(0f, -1.5f, -0.1f), "OK");

		Add<TitleScreen_Manager>(manager, new {
			carContainer = carContainer, p_carPaths = new[] { (GameObject)Resources.Load(CarPath) }, playText = playText,
			enterNameDialog = nameDialog, enterNameBtn = nameField, enterNameConfirmButton = nameConfirm,
			enterNameCancelButton = nameCancel, enterNameLabel = nameLabel, warningDialog = warning, warningConfirmButton = warningOK,
			buildingButton = buildingButton, compReportButton = reportButton, btn_office = office
		});
		PurchaseDialogs.Add(ui.transform);

		// The building shop: panels[0] below the screen until shown; the list scrolls along the bottom quarter.
		Vector3 shopAway = new Vector3(0f, -10f, 0f);
		Transform shop = Make("BuildingPanel", ui.transform, shopAway).transform;
		GameObject scrollBar = Make("scrollBar", shop, new Vector3(-7.5f, -3.3f, 0f));
		GameObject done = Gui3DButton("doneButton", shop, new Vector3(6f, 4.2f, -0.1f), "Done");
		GameObject buyPanel = Make("buyPanel", shop, new Vector3(4.5f, 1f, 0f));
		TextMesh priceCoin = Text(Make("priceLabelCoin", buyPanel.transform, new Vector3(0f, 1.2f, 0f)), "");
		TextMesh priceCP = Text(Make("priceLabelCP", buyPanel.transform, new Vector3(0f, 0.6f, 0f)), "");
		GameObject buy = Gui3DButton("buyButton", buyPanel.transform, new Vector3(0f, -0.5f, -0.1f), "Buy");
		buyPanel.active = false;
		GameObject touchBlock = Make("touchBlock", ui.transform, new Vector3(0f, 0f, 1f));
		touchBlock.active = false;
		Add<BuildingViewController>(Make("BuildingViewController"), new {
			panels = new[] { shop, menu, top }, panelSecondPoss = new[] { shopAway, new Vector3(0f, -10f, 0f), new Vector3(0f, 10f, 0f) },
			changeDMAnimationDuration = 0.3f, touchBlock = touchBlock, doneButton = done, buyButton = buy, buyPanel = buyPanel,
			priceLabelCoin = priceCoin, priceLabelCP = priceCP, scrollBar = scrollBar, scrollBarHeight = 0.25f
		});
	}

	static GameObject TitleButton(string name, Transform parent, Vector3 localPosition, TitleBtnType type, string label, GameObject messagee)
	{
		return Add<TitleScreen_Btn>(Button(name, parent, localPosition, label, 2.6f, 1f), new { titleBtnType = type, messagee = messagee }).gameObject;
	}
}
