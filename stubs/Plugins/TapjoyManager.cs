// Stand-in for the Tapjoy iOS manager (events); no points ever come, and nothing is raised here.
#pragma warning disable 67
using System;
using UnityEngine;

public class TapjoyManager : MonoBehaviour
{
	public static event Action<int> tapPointsReceived;   // the points now owned
	public static event Action receiveTapPointsFailed;
}
