/*
 * Keeps one persistent ad controller that decides which banner network to show and switches
 * between them. showAD tries iAd first, then AdMob, then the Tapjoy banner, according to the
 * ComponentController flags. Each show method clears the banners it handles for the other networks
 * on that platform, creates its own banner and records the choice in the static CurrentADType.
 * When an iAd banner reports that it could not show, the instance falls back to AdMob. destroyAD
 * removes every banner and resets the type to None.
 */
using UnityEngine;

public class AdController:MonoBehaviour
{
	public enum ADType
	{
		iAD = 0,
		ADMob,
		TapjoyBanner,
		None
	}

	public static ADType CurrentADType = ADType.None;

	/// <summary>
	/// When false, a request to show the type that is already current does nothing; when true, the
	/// banner is created again on every request.
	/// </summary>
	public static bool CanShowSameADType;

	void Awake ()
	{
		// A second instance logs and returns before DontDestroyOnLoad and the event subscriptions,
		// so only the first one persists and receives ad callbacks.
		if (FindObjectsOfType(typeof(AdController)).Length > 1) {
			Debug.LogWarning("More than 1 ad controller, delete self one");
			return;
		}

		DontDestroyOnLoad(this.gameObject);

		AdManager.adViewDidChange += adViewDidChange;
		TapjoyAndroidManager.getDisplayAdResponseEvent += tapjoyAndroidGetDisplayAdSuccess;
		TapjoyAndroidManager.getDisplayAdResponseFailedEvent += tapjoyAndroidGetDisplayAdFail;
	}

	private void adViewDidChange (bool adDidShow)
	{
		if (!adDidShow && ComponentController.IsOn_AdMob) {
			Debug.Log("No iAD can be shown, show admob instead");
			showADMob();
		}
	}

	/// <summary>
	/// Banner position shared by the Tapjoy create call and the Android display-ad callback, which
	/// truncates it to int (80.7 becomes 80).
	/// </summary>
	public static float TapjoyBannerX = 80f;
	public static float TapjoyBannerY;

	private void tapjoyAndroidGetDisplayAdSuccess ()
	{
		TapjoyAndroid.showDisplayAd((int) TapjoyBannerX, (int) TapjoyBannerY);
	}

	private void tapjoyAndroidGetDisplayAdFail (string error)
	{
		Debug.Log("Failed to get Tapjoy ad: " + error);
	}

	public static void showAD ()
	{
		if (ComponentController.IsOn_iAd) {
			showiAD();
		} else if (ComponentController.IsOn_AdMob) {
			showADMob();
		} else if (ComponentController.IsOn_BannerAd) {
			showTapjoyBanner();
		}

		Debug.Log("showAD");
	}

	private static void showiAD ()
	{
		Debug.Log("AdController::showiAD()");

		// Example: with CanShowSameADType false and CurrentADType already iAD, a repeat call is
		// skipped. On Android nothing is created and CurrentADType keeps its old value.
		if (CanShowSameADType || (!CanShowSameADType && CurrentADType != ADType.iAD)) {
			if (Application.platform == RuntimePlatform.Android) {
				Debug.LogWarning("Andriod platform, no iAD can be shown");
			} else {
				AdMobBinding.destroyBanner();
				TapjoyController.destroyBanner();

				AdBinding.createAdBanner(false);
				CurrentADType = ADType.iAD;
			}
		}
	}

	private static void showADMob ()
	{
		Debug.Log("AdController::showADMob()");
	
		if (CanShowSameADType ||  (!CanShowSameADType && CurrentADType != ADType.ADMob)) {
			if (Application.platform == RuntimePlatform.Android) {
				TapjoyController.destroyBanner();
				AdMobAndroidAdapter.createBanner();
			} else {
				AdBinding.destroyAdBanner();
				TapjoyController.destroyBanner();

				AdMobAdapter.createBanner(true);
			}

			CurrentADType = ADType.ADMob;
		}
	}

	private static void showTapjoyBanner ()
	{
		Debug.Log("AdController::showTapjoyBanner()");

		// On both platforms the Tapjoy banner is created after the other banners are destroyed,
		// using the shared TapjoyBannerX/Y position.
		if (CanShowSameADType || (!CanShowSameADType && CurrentADType != ADType.TapjoyBanner)) {
			if (Application.platform == RuntimePlatform.Android) {
				AdMobAndroid.destroyBanner();
			} else {
				AdBinding.destroyAdBanner();
				AdMobBinding.destroyBanner();
			}

			TapjoyController.createBanner(TapjoyBannerX, TapjoyBannerY);

			CurrentADType = ADType.TapjoyBanner;
		}
	}

	public static void destroyAD ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			AdMobAndroid.destroyBanner();
		} else {
			AdBinding.destroyAdBanner();
			AdMobBinding.destroyBanner();
		}

		TapjoyController.destroyBanner();

		// Reset to None so that the next show call of any type passes the same-type check.
		CurrentADType = ADType.None;

		Debug.Log("destroyAD");
	}
}
