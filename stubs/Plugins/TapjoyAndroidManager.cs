// Stand-in for the Tapjoy Android manager (events); nothing is raised here.
#pragma warning disable 67
using System;
using UnityEngine;

public class TapjoyAndroidManager : MonoBehaviour
{
	public static event Action<int> getUpdatePointsEvent;             // the points now owned
	public static event Action<string> getUpdatePointsFailedEvent;    // error
	public static event Action getDisplayAdResponseEvent;
	public static event Action<string> getDisplayAdResponseFailedEvent;   // error
}
