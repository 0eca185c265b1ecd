// Stand-in for Prime31's EtceteraAndroid (Android extras): an alert is only a log line, and nobody answers it.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Debug.Log("Alert: " + title + " / " + message + " [" + positiveButton + "] [" + negativeButton + "]");
	}
}
