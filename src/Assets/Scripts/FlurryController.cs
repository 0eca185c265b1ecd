using UnityEngine;

// Flurry analytics: sessions and events. There is no analytics service in this build, so they go nowhere.
public static class FlurryController
{
	public static void onStartSession()
	{
	}

	public static void onEndSession()
	{
	}

	public static void LogEvent(string eventName)
	{
	}

	/// <summary>
	/// Attaches one name/value pair to the event; it is discarded too.
	/// </summary>
	public static void LogEvent(string eventName, string paramName, string paramValue)
	{
	}
}
