using UnityEngine;

// AdMob banners on iOS.
public static class AdMobAdapter
{
	public static void createBanner(bool bannerOnBottom)
	{
		AdMobBinding.createBanner(bannerOnBottom);
	}
}
