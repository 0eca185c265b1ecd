// Stand-in for Prime31's AdMobAndroid (Android AdMob): no banner is ever shown.
public static class AdMobAndroid
{
	public static void createBanner() { }

	public static void destroyBanner() { }
}
