// Stand-in for Prime31's EtceteraAndroidManager (Android extras events); no alert is ever answered here.
#pragma warning disable 67
using System;
using UnityEngine;

public class EtceteraAndroidManager : MonoBehaviour
{
	public static event Action<string> alertButtonClickedEvent;   // the button's text
}
