// Stand-in for Prime31's StoreKitBinding (iOS in-app purchase): the store is there but every purchase fails, answered
// on a later frame through StoreKitManager.purchaseFailed. Only a test may set testAnswerPaid to have purchases paid.
public static class StoreKitBinding
{
	public static bool testAnswerPaid;         // for tests only: purchases made while it is true answer purchaseSuccessful

	public static bool canMakePayments() { return true; }

	public static void purchaseProduct(string productIdentifier, int quantity)
	{
		bool paid = testAnswerPaid;
		PluginAnswers.Later(() => StoreKitManager.Answer(productIdentifier, quantity, paid));
	}
}
