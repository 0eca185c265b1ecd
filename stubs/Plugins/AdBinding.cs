// Stand-in for Prime31's AdBinding (iOS iAd): no banner is ever shown.
using UnityEngine;

public static class AdBinding
{
	public static void rotateToOrientation(DeviceOrientation orientation) { }

	public static void createAdBanner(bool bannerOnBottom) { }

	public static void destroyAdBanner() { }
}
