using UnityEngine;

public static class ComponentController
{
	public delegate void StatusEvent(bool success);
	public static event StatusEvent StatusFetched;

	// Remote feature switches: off unless the status server says otherwise.
	public static bool IsOn_iAd = false;
	public static bool IsOn_AdMob = false;
	public static bool IsOn_BannerAd = false;
	public static bool IsOn_OfferWall = false;

	public static void FetchStatus()
	{
		// There is no status server to ask: no answer comes and the switches stay off
		// (the listeners, GarageViewController and PurchaseViewController, act only on a successful fetch).
	}
}
