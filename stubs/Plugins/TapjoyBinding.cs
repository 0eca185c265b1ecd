// Stand-in for the Tapjoy iOS binding: offers, featured apps and banners are never shown, and no points ever come.
using UnityEngine;

public static class TapjoyBinding
{
	public static void init(string appId, string secretKey) { }

	public static void rotateToOrientation(DeviceOrientation orientation) { }

	public static void getTapPoints() { }

	public static void spendTapPoints(int points) { }

	public static void showOffers() { }

	public static bool isFeaturedAppReady() { return false; }

	public static void showFeaturedApp() { }

	public static void actionComplete(string actionId) { }

	public static void createBanner(int x, int y) { }

	public static void destroyBanner() { }
}
