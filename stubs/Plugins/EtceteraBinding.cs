// Stand-in for Prime31's EtceteraBinding (iOS extras): the review prompt is never shown.
public static class EtceteraBinding
{
	public static void askForReview(int launchesUntilPrompt, float hoursBetweenPrompts, string title, string message, string iTunesUrl) { }
}
