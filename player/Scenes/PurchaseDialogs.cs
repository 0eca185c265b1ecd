// The purchase kit of every scene that buys (Garage, CreateCar, TitleScreen): a PurchaseViewController with all its
// dialogs (each inactive at the start), their buttons (GUI3DButton + collider + label, named after the controller's
// field) and texts, the CP-pack panel and the pause panel. Add(parent) puts it under parent (a UI root in front of the
// camera) and returns the controller's object.
using UnityEngine;
using static SceneKit;

public static class PurchaseDialogs
{
	/// <summary>
	/// Builds every dialog first and attaches PurchaseViewController last, so the anonymous object
	/// at the end can hand it each finished object; the Garage scene calls this and ignores the
	/// returned object.
	/// </summary>
	public static GameObject Add(Transform parent)
	{
		// The kit's root sits at z -2 under parent, so every dialog here starts 2 units lower in z
		// than UI placed at the parent's origin; the Garage's own dialogs use -1.5.
		GameObject root = Make("PurchaseViewController", parent, new Vector3(0f, 0f, -2f));
		Transform t = root.transform;

		GameObject pause = Dialog("pauseDialogPanel", t, "Connecting to the store...");

		GameObject buy = Dialog("buyDialog", t, "Buy with coins or CP?");
		// Each button sits at z -0.1 inside its dialog, one small step in z from the dialog's own
		// content; the three buy choices are spaced 2.5 apart on x.
		GameObject buyByCoin = Gui3DButton("buyByCoinButton", buy.transform, new Vector3(-2.5f, 0f, -0.1f), "Coins");
		GameObject buyByCP = Gui3DButton("buyByCPButton", buy.transform, new Vector3(0f, 0f, -0.1f), "CP");
		GameObject buyCancel = Gui3DButton("buyCancelButton", buy.transform, new Vector3(2.5f, 0f, -0.1f), "Cancel");

		GameObject buyCP = Dialog("buyCPDialog", t, "Buy CP");
		// The CP packs fill a row of three at y 1 and, below it at y -0.5, the 10000 pack beside
		// Cancel; the number in each field name is not its order on screen.
		GameObject cp4 = Gui3DButton("buyCPButton4", buyCP.transform, new Vector3(-3f, 1f, -0.1f), "100 CP");
		GameObject cp1 = Gui3DButton("buyCPButton1", buyCP.transform, new Vector3(0f, 1f, -0.1f), "210 CP");
		GameObject cp2 = Gui3DButton("buyCPButton2", buyCP.transform, new Vector3(3f, 1f, -0.1f), "460 CP");
		GameObject cp3 = Gui3DButton("buyCPButton3", buyCP.transform, new Vector3(-1.5f, -0.5f, -0.1f), "10000 CP");
		GameObject cpCancel = Gui3DButton("buyCPCancelButton", buyCP.transform, new Vector3(1.5f, -0.5f, -0.1f), "Cancel");

		// The warning, thank and message dialogs get no text from Dialog; each adds its own title
		// or message TextMesh as a child instead, at y 2 or 1.5.
		GameObject warning = Dialog("buyWarningDialog", t, null);
		GameObject warningTitle = Make("buyWarningTitle", warning.transform, new Vector3(0f, 2f, -0.1f));
		Text(warningTitle, "You don't have enough coins!");
		GameObject warningCP = Gui3DButton("buyWarningCPButton", warning.transform, new Vector3(-2f, -0.5f, -0.1f), "Buy CP");
		GameObject warningCancel = Gui3DButton("buyWarningCancelButton", warning.transform, new Vector3(2f, -2f, -0.1f), "Cancel");
		// Built by hand rather than with Gui3DButton: its mesh renderer is switched off, and it
		// carries EarnFreeCPButton as well as GUI3DButton.
		GameObject earnFree = Make("buyWarningGetFreeCoinButton", warning.transform, new Vector3(2f, -0.5f, -0.1f));
		earnFree.AddComponent<MeshRenderer>().enabled = false;
		Text(earnFree, "Earn free CP");
		earnFree.AddComponent<EarnFreeCPButton>();
		earnFree.AddComponent<GUI3DButton>();

		GameObject confirm = Dialog("buyConfirmationDialog", t, "Confirm the purchase");
		Text(Make("buyConfirmationCurrentLabel", confirm.transform, new Vector3(-2f, 1f, -0.1f)), "You have");
		TextMesh current = Text(Make("buyConfirmationCurrent", confirm.transform, new Vector3(0f, 1f, -0.1f)), "");
		Text(Make("buyConfirmationPriceLabel", confirm.transform, new Vector3(-2f, 0.3f, -0.1f)), "Price");
		TextMesh price = Text(Make("buyConfirmationPrice", confirm.transform, new Vector3(0f, 0.3f, -0.1f)), "");
		// The coin and CP icons share one spot, x 1.5 and y 0.65, halfway between the "You have"
		// row at y 1 and the Price row at y 0.3.
		GameObject coinIcon = Make("buyConfirmationCoinIcon", confirm.transform, new Vector3(1.5f, 0.65f, -0.1f));
		Text(coinIcon, "Coins");
		GameObject cpIcon = Make("buyConfirmationCPIcon", confirm.transform, new Vector3(1.5f, 0.65f, -0.1f));
		Text(cpIcon, "CP");
		GameObject confirmOK = Gui3DButton("buyConfirmationConfirmButton", confirm.transform, new Vector3(-1.5f, -1.5f, -0.1f), "Confirm");
		GameObject confirmCancel = Gui3DButton("buyConfirmationCancelButton", confirm.transform, new Vector3(1.5f, -1.5f, -0.1f), "Cancel");

		GameObject noCoin = Dialog("noCoinDialog", t, "You don't have enough coins!");
		// The three choices sit 3 apart on x, at -3, 0 and 3.
		GameObject toMarketing = Gui3DButton("gotoMarketingButton", noCoin.transform, new Vector3(-3f, 0f, -0.1f), "Go to marketing");
		GameObject toLapMode = Gui3DButton("gotoLapModeButton", noCoin.transform, new Vector3(0f, 0f, -0.1f), "Go to lap mode");
		GameObject noCoinOK = Gui3DButton("noCoinOKButton", noCoin.transform, new Vector3(3f, 0f, -0.1f), "OK");

		GameObject thank = Dialog("thankDialog", t, null);
		TextMesh thankMsg = Text(Make("thankDialogMsg", thank.transform, new Vector3(0f, 1.5f, -0.1f)), "Thank you!");
		GameObject thankOK = Gui3DButton("thankConfirmButton", thank.transform, new Vector3(0f, -1.5f, -0.1f), "OK");

		GameObject message = Dialog("messageDialog", t, null);
		TextMesh messageTitle = Text(Make("messageDialogTitle", message.transform, new Vector3(0f, 2f, -0.1f)), "");
		TextMesh messageLabel = Text(Make("messageDialogLabel", message.transform, new Vector3(0f, 0.5f, -0.1f)), "");
		GameObject messageOK = Gui3DButton("messageConfirmButton", message.transform, new Vector3(0f, -1.5f, -0.1f), "OK");

		// Each member name of the anonymous object matches the field it fills; the two earn-free y
		// positions are both -0.5, the same y as buyWarningCPButton and the earn-free button.
		Add<PurchaseViewController>(root, new {
			pauseDialogPanel = pause,
			buyDialog = buy, buyByCoinButton = buyByCoin, buyByCPButton = buyByCP, buyCancelButton = buyCancel,
			buyCPDialog = buyCP, buyCPButton4 = cp4, buyCPButton1 = cp1, buyCPButton2 = cp2, buyCPButton3 = cp3, buyCPCancelButton = cpCancel,
			buyWarningDialog = warning, buyWarningCPButton = warningCP, buyWarningCancelButton = warningCancel,
			buyWarningGetFreeCoinButton = earnFree, buyWarningTitle = warningTitle,
			buyConfirmationDialog = confirm, buyConfirmationConfirmButton = confirmOK, buyConfirmationCancelButton = confirmCancel,
			buyConfirmationCoinIcon = coinIcon, buyConfirmationCPIcon = cpIcon, buyConfirmationPrice = price, buyConfirmationCurrent = current,
			noCoinDialog = noCoin, gotoMarketingButton = toMarketing, gotoLapModeButton = toLapMode, noCoinOKButton = noCoinOK,
			thankDialog = thank, thankConfirmButton = thankOK, thankDialogMsg = thankMsg,
			messageDialog = message, messageConfirmButton = messageOK, messageDialogTitle = messageTitle, messageDialogLabel = messageLabel,
			yPos_enableFreeEarnFreeBtn_buyCP = -0.5f, yPos_disableFreeEarnFreeBtn_buyCP = -0.5f
		});
		return root;
	}
}
