// Stand-in for Prime31's StoreKitManager (iOS in-app purchase events).
#pragma warning disable 67
using System;
using UnityEngine;

public class StoreKitManager : MonoBehaviour
{
	public static event Action<string, string, int> purchaseSuccessful;   // product id, receipt, quantity
	public static event Action<string> purchaseFailed;                     // error
	public static event Action<string> purchaseCancelled;                  // error

	internal static void Failed()
	{
		if (purchaseFailed != null) purchaseFailed("Cannot connect to iTunes Store");
	}
}
