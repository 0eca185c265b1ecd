// The scene "Garage": the camera that rides along the car row (the UI in front of it), the FingerManager, the embedded
// marketing view (its controller starts before the Garage's), the Garage's buttons with their covers, the delete, name and
// warning dialogs, the purchase kit and the office building; the prefabs it loads: the empty-car slot, the marketing
// plan row "prefab/Icon/MarketingChoiceButton" and the tutorial arrow "prefab/UI/TutorialMask".
using UnityEngine;
using static SceneKit;

public static class GarageScene
{
	public static void Register()
	{
		EngineHost.RegisterScene("Garage", Build);
		EngineHost.RegisterPrefab("prefab/Garage/EmptyCar", () => Make("EmptyCar"));
		EngineHost.RegisterPrefab("prefab/Icon/MarketingChoiceButton", MarketingChoiceButton);
		EngineHost.RegisterPrefab(TutorialMask.DefaultResourcesPath, TutorialMaskPrefab);
	}

	static void Build()
	{
		GameObject camObject = Make("Main Camera", null, new Vector3(0f, 1.5f, -8f), "MainCamera");
		Camera camera = camObject.AddComponent<Camera>();
		Transform ui = Make("UI", camObject.transform, new Vector3(0f, 0f, 10f)).transform;
		AddFingerManager(camera);
		// the marketing view's controller starts first (its Start hides the view that the Garage's Start may show)
		MarketingViewController mvc = Make("MarketingViewController").AddComponent<MarketingViewController>();
		GarageViewController gvc = Make("GarageViewController").AddComponent<GarageViewController>();

		// marketing view: the plan list (normalUI) and, apart from it, the dialog of a running plan
		GameObject normalUI = Make("marketingView", ui, new Vector3(0f, 0f, -1f));
		Text(Make("marketingTitle", normalUI.transform, new Vector3(-4f, 4.6f, 0f)), "Marketing");
		GameObject quit = Gui3DButton("quitButton", normalUI.transform, new Vector3(7f, 4.6f, -0.1f), "Quit");
		GameObject scrollBar = Make("scrollBar", normalUI.transform, new Vector3(0f, 5f, 0f));
		GameObject up = Make("scrollUpIcon", normalUI.transform, new Vector3(7f, 2f, 0f));
		Text(up, "More above");
		GameObject down = Make("scrollDownIcon", normalUI.transform, new Vector3(7f, -4f, 0f));
		Text(down, "More below");
		GameObject cancel = Dialog("cancelDialog", ui, "This plan is running: cancel it, or finish it now?", new Vector3(0f, 0f, -1.5f));
		GameObject cancelConfirm = Gui3DButton("cancelConfirmButton", cancel.transform, new Vector3(-3f, 0f, -0.1f), "Cancel plan");
		GameObject speedUp = Gui3DButton("speedUpMarketingButton", cancel.transform, new Vector3(0f, 0f, -0.1f), "Speed up");
		Text(Make("speedUpCPLabel", cancel.transform, new Vector3(-0.5f, -1f, -0.1f)), "CP:");
		TextMesh speedUpCP = Text(Make("tm_speedUpMarketingCoinNeeded", cancel.transform, new Vector3(0.5f, -1f, -0.1f)), "");
		GameObject cancelBack = Gui3DButton("cancelCanelButton", cancel.transform, new Vector3(3f, 0f, -0.1f), "Back");
		Set(mvc, new {
			controllerDelegate = gvc, quitButton = quit, normalUI, scrollUpIcon = up, scrollDownIcon = down, scrollBar,
			cancelDialog = cancel, cancelConfirmButton = cancelConfirm, cancelCanelButton = cancelBack,
			speedUpMarketingButton = speedUp, tm_speedUpMarketingCoinNeeded = speedUpCP
		});

		// the car row: a drag on this area moves to the next or previous slot
		GameObject scroll = Make("scroll", ui, new Vector3(0f, 0.5f, 1f));
		Box(scroll, new Vector3(17f, 6f, 0.1f));

		GameObject[] b = {
			GarageButton("btn_create", ui, new Vector3(-6f, -4.6f, 0f), "", GarageBtnType.Factory, gvc),
			GarageButton("btn_delete", ui, new Vector3(-3.6f, -4.6f, 0f), "Delete", GarageBtnType.Delete, gvc),
			GarageButton("btn_lap", ui, new Vector3(-1.2f, -4.6f, 0f), "Lap", GarageBtnType.Racing, gvc),
			GarageButton("btn_marketing", ui, new Vector3(1.2f, -4.6f, 0f), "Marketing", GarageBtnType.Marketing, gvc),
			GarageButton("btn_freeDrive", ui, new Vector3(3.6f, -4.6f, 0f), "Free drive", GarageBtnType.FreeMode, gvc),
			GarageButton("btn_commercial", ui, new Vector3(6f, -4.6f, 0f), "Commercial", GarageBtnType.Commercial, gvc)
		};
		GarageButton("btn_back", ui, new Vector3(-7f, 4.6f, 0f), "Back", GarageBtnType.Back, gvc);
		GameObject buyCP = GarageButton("btn_buyCP", ui, new Vector3(7f, 3.6f, 0f), "Buy CP", GarageBtnType.buyCP, gvc);
		GameObject options = Button("btn_options", ui, new Vector3(7f, 2.6f, 0f), "Options", 2.2f);
		Add<TitleScreen_Btn>(options, new { titleBtnType = TitleBtnType.Option, messagee = gvc.gameObject });
		GameObject gc = Button("btn_GC", ui, new Vector3(7f, 1.6f, 0f), "Game Center", 2.2f);
		Add<TitleScreen_Btn>(gc, new { titleBtnType = TitleBtnType.GameCenter, messagee = gvc.gameObject });
		GameObject[] covers = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			Vector3 p = b[i + 1].transform.localPosition;
			covers[i] = Make(new[] { "lockDelete", "lockRacing", "lockMarketing", "lockFreeDrive" }[i], ui, p + new Vector3(0f, 0f, -0.1f));
			Box(covers[i], new Vector3(2.4f, 0.8f, 0.1f));
		}
		TextMesh unlock = Text(Make("unlockByLevel", ui, new Vector3(0f, 0f, -0.2f)), "");

		// the Garage's dialogs: delete (GarageBtn_controller buttons), name and warning (GUI3DButtons)
		GameObject delete = Dialog("deleteCarDialog", ui, "Delete this car?", new Vector3(0f, 0f, -1.5f));
		GameObject delConfirm = GarageButton("deleteCarConfirmButton", delete.transform, new Vector3(-1.5f, 0f, -0.1f), "Delete", GarageBtnType.goToDelConfirm, gvc);
		GameObject delCancel = GarageButton("deleteCarCancelButton", delete.transform, new Vector3(1.5f, 0f, -0.1f), "Cancel", GarageBtnType.goToDelCancel, gvc);
		GameObject enterName = Dialog("enterNameDialog", ui, "Name your car", new Vector3(0f, 0f, -1.5f));
		GameObject enterNameBtn = Gui3DButton("enterNameBtn", enterName.transform, new Vector3(0f, 0.8f, -0.1f), "");
		TextMesh enterNameLabel = Text(Make("enterNameLabel", enterNameBtn.transform, new Vector3(0f, 0f, -0.1f)), "");
		GameObject nameOK = Gui3DButton("enterNameConfirmButton", enterName.transform, new Vector3(-1.5f, -1f, -0.1f), "OK");
		GameObject nameCancel = Gui3DButton("enterNameCancelButton", enterName.transform, new Vector3(1.5f, -1f, -0.1f), "Cancel");
		GameObject warning = Dialog("warningDialog", ui, "Please enter a name for your car", new Vector3(0f, 0f, -1.5f));
		GameObject warningOK = Gui3DButton("warningConfirmButton", warning.transform, new Vector3(0f, -1f, -0.1f), "OK");

		PurchaseDialogs.Add(ui);
		CreatePlayerBuilding cpb = Add<CreatePlayerBuilding>(Make("CreatePlayerBuilding", null, new Vector3(0f, 0f, 12f)));

		Set(gvc, new {
			cpb, cam = camObject, scroll, emptycar = (GameObject)Resources.Load("prefab/Garage/EmptyCar"),
			btn_create = b[0], btn_marketing = b[3], btn_lap = b[2], btn_GC = gc, btn_options = options,
			deleteCarDialog = delete, deleteCarConfirmButton = delConfirm, deleteCarCancelButton = delCancel, buyCPButton = buyCP,
			enterNameDialog = enterName, enterNameBtn, enterNameConfirmButton = nameOK, enterNameCancelButton = nameCancel,
			warningDialog = warning, warningConfirmButton = warningOK, enterNameLabel, toCreateCar = b[0].GetComponent<TextMesh>(),
			lockDelete = covers[0], lockRacing = covers[1], lockMarketing = covers[2], lockFreeDrive = covers[3],
			unlockByLevel = unlock, marketingVC = mvc
		});
	}

	static GameObject GarageButton(string name, Transform parent, Vector3 p, string label, GarageBtnType type, GarageViewController gvc)
	{
		return Add<GarageBtn_controller>(Button(name, parent, p, label, 2.2f), new { gvc, gbt = type }).gameObject;
	}

	// One plan of the marketing list: "btn" (the GUI3DButton, a direct child) holds the texts, price, profit and the icons
	// of the car values the plan rests on; "level lock" covers it while the player's level is too low.
	static GameObject MarketingChoiceButton()
	{
		GameObject root = Make("MarketingChoiceButton");
		GameObject btn = Gui3DButton("btn", root.transform, default, null, 13f, 3.8f);
		btn.AddComponent<MeshRenderer>();
		Text(Make("title", btn.transform, new Vector3(-5f, 1.4f, -0.1f)), "");
		Text(Make("descriptions", btn.transform, new Vector3(-5f, 0.6f, -0.1f)), "");
		Text(Make("time", btn.transform, new Vector3(-5f, -1.2f, -0.1f)), "");
		Text(Make("car name", btn.transform, new Vector3(1f, -1.2f, -0.1f)), "");
		GameObject price = Make("price", btn.transform, new Vector3(4f, 1f, -0.1f));
		Text(Make("coin price", price.transform), "");
		Text(Make("cp price", price.transform, new Vector3(0f, -0.6f, 0f)), "");
		Make("cp price icon", price.transform, new Vector3(-0.6f, -0.6f, 0f)).AddComponent<MeshRenderer>();
		GameObject profit = Make("profit", btn.transform, new Vector3(4f, -0.4f, -0.1f));
		Text(Make("earn price", profit.transform), "");
		GameObject icons = Make("relateIcon", btn.transform, new Vector3(4f, -1.2f, -0.1f));
		foreach (string icon in new[] { "power icon", "creativity icon", "look icon" })
			Make(icon, icons.transform).AddComponent<MeshRenderer>();
		GameObject levelLock = Make("level lock", root.transform, new Vector3(0f, 0f, -0.3f));
		Box(levelLock, new Vector3(13f, 3.8f, 0.1f));
		Text(Make("label", levelLock.transform), "");
		return root;
	}

	// The arrow and text of the first-run tutorial: GetInstance places the root on the button and detaches the parts.
	static GameObject TutorialMaskPrefab()
	{
		GameObject root = Make("TutorialMask");
		Transform arrow = Make("container_arrow", root.transform).transform;
		Transform content = Make("content_arrow", arrow, new Vector3(0f, 1f, 0f)).transform;
		content.gameObject.AddComponent<MeshRenderer>();
		Transform text = Make("container_text", root.transform, new Vector3(0f, 2.5f, 0f)).transform;
		TextMesh tm = Text(Make("tutorialText", text), "");
		Add<TutorialMask>(root, new {
			container_arrow = arrow, content_arrow = content, container_text = text, textMesh_text = tm,
			xLeft = -7.5f, xRight = 7.5f, yTop = 5f, yBottom = -5f
		});
		return root;
	}
}
