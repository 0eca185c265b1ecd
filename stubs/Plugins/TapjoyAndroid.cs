// Stand-in for the Tapjoy Android plug-in: no display ad is ever shown.
public static class TapjoyAndroid
{
	public static void showDisplayAd(int x, int y) { }
}
