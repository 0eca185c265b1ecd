// Stand-in for Prime31's IABAndroid (Android In-App Billing): every purchase fails, answered on a later frame through
// IABAndroidManager.purchaseFailedEvent.
public static class IABAndroid
{
	public static void startBillingService() { }

	public static void stopBillingService() { }

	public static void purchaseProduct(string productId)
	{
		PluginAnswers.Later(IABAndroidManager.Failed);
	}
}
