using UnityEngine;

// In-app purchases: StoreKit on iOS, In-App Billing on Android. The answers come through StoreKitManager and
// IABAndroidManager, whose events MainClass listens to.
public static class StoreKitController
{
	static bool isAndroid
	{
		get { return Application.platform == RuntimePlatform.Android; }
	}

	public static void init()
	{
		if (isAndroid) {
			IABAndroid.startBillingService();
		}
	}

	public static bool canMakePayments()
	{
		return isAndroid || StoreKitBinding.canMakePayments();
	}

	public static bool CanMakePayments
	{
		get { return canMakePayments(); }
	}

	public static void purchaseProduct(string productId, int quantity)
	{
		if (isAndroid) {
			IABAndroid.purchaseProduct(productId);
		} else {
			StoreKitBinding.purchaseProduct(productId, quantity);
		}
	}

	public static void stopBillingService()
	{
		if (isAndroid) {
			IABAndroid.stopBillingService();
		}
	}
}
