// Stand-in for Prime31's AdManager (iOS iAd events); no event is ever raised here.
#pragma warning disable 67
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public static event Action<bool> adViewDidChange;   // whether an ad is showing
}
