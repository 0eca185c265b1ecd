// Stand-in for Prime31's AdMobBinding (iOS AdMob): no banner is ever shown.
public static class AdMobBinding
{
	public static void createBanner(bool bannerOnBottom) { }

	public static void destroyBanner() { }
}
