using UnityEngine;

// Tapjoy: free CP from offers and pay-per-action, the featured app and the banner. Points come back through
// TapjoyManager's events, which MainClass listens to.
public static class TapjoyController
{
	public static void init(string appID, string secretKey)
	{
		TapjoyBinding.init(appID, secretKey);
	}

	public static void rotateToOrientation(DeviceOrientation orientation)
	{
		TapjoyBinding.rotateToOrientation(orientation);
	}

	public static void getTapPoints()
	{
		TapjoyBinding.getTapPoints();
	}

	public static void spendTapPoints(int points)
	{
		TapjoyBinding.spendTapPoints(points);
	}

	public static void showOffers()
	{
		TapjoyBinding.showOffers();
	}

	public static bool isFeaturedAppReady()
	{
		return TapjoyBinding.isFeaturedAppReady();
	}

	public static void showFeaturedApp()
	{
		TapjoyBinding.showFeaturedApp();
	}

	public static void actionComplete(string actionID)
	{
		TapjoyBinding.actionComplete(actionID);
	}

	public static void createBanner(float x, float y)
	{
		TapjoyBinding.createBanner((int)x, (int)y);
	}

	public static void destroyBanner()
	{
		TapjoyBinding.destroyBanner();
	}
}
