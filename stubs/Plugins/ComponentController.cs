// Stand-in for the maker's remote switch service of ads and the offer wall: there is no such server here, so FetchStatus
// answers on a later frame, successfully, with every switch on; the ad and Tapjoy plug-ins behind them show nothing.
public static class ComponentController
{
	public delegate void StatusEvent(bool success);
	public static event StatusEvent StatusFetched;

	public static bool IsOn_iAd = false;
	public static bool IsOn_AdMob = false;
	public static bool IsOn_BannerAd = false;
	public static bool IsOn_OfferWall = false;

	public static void FetchStatus()
	{
		PluginAnswers.Later(() => {
			IsOn_iAd = IsOn_AdMob = IsOn_BannerAd = IsOn_OfferWall = true;
			if (StatusFetched != null) StatusFetched(true);
		});
	}
}
