using UnityEngine;

// AdMob banners on Android.
public static class AdMobAndroidAdapter
{
	public static void createBanner()
	{
		AdMobAndroid.createBanner();
	}
}
