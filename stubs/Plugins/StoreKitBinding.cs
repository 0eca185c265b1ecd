// Stand-in for Prime31's StoreKitBinding (iOS in-app purchase): the store is there but every purchase fails, answered
// on a later frame through StoreKitManager.purchaseFailed.
public static class StoreKitBinding
{
	public static bool canMakePayments() { return true; }

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		PluginAnswers.Later(StoreKitManager.Failed);
	}
}
