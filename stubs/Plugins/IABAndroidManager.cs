// Stand-in for Prime31's IABAndroidManager (Android In-App Billing events).
#pragma warning disable 67
using System;
using UnityEngine;

public class IABAndroidManager : MonoBehaviour
{
	public static event Action<string> purchaseSucceededEvent;   // product id
	public static event Action<string> purchaseFailedEvent;      // error
	public static event Action purchaseCancelledEvent;

	internal static void Failed()
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent("Billing service unavailable");
	}
}
