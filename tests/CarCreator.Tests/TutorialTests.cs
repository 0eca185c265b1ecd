// Each through the player: the tutorial pages ("Tutorial"), the help button, the Android back key, ads, and
// the legacy player screens ("SelectPlayer", "CreatePlayer").
using System.Linq;
using Xunit;

public class TutorialTests
{
	static string LastShow(string o) { return o.Substring(o.LastIndexOf("> show")); }

	static string Prefs(PlayerRun run, string key)
	{
		// A missing key yields null; Trim drops the '\r' of CRLF lines.
		string line = run.ReadFile("playerprefs.txt").Split('\n').FirstOrDefault(l => l.StartsWith(key + "\t"));
		return line?.Split('\t')[2].Trim();
	}

	// Three pages: Next and Previous turn them (Previous hidden on the first, Next and Skip on the last, Play only there);
	// Skip and Play go on to "Garage", Exit back to "TitleScreen".
	[Fact]
	public void TutorialPagesTurnAndLeadOn()
	{
		using var run = new PlayerRun();
		string o = run.Run("load Tutorial", "show", "tap btn_next", "tap btn_next", "show");
		// Only the output before the first page turn counts as the first page.
		string first = o.Substring(0, o.IndexOf("> tap btn_next"));
		Assert.DoesNotContain("touch: btn_previous", first);
		Assert.StartsWith("Build a car", PlayerRun.TextOf(first, "text"));
		Assert.StartsWith("Race your cars", PlayerRun.TextOf(o, "text"));
		Assert.Contains("touch: btn_play", LastShow(o));
		Assert.DoesNotContain("touch: btn_next", LastShow(o));
		o = run.Run("load Tutorial", "tap btn_next", "tap btn_previous", "show", "tap btn_skip", "show");
		Assert.StartsWith("Build a car", PlayerRun.TextOf(o.Substring(0, o.IndexOf("> tap btn_skip")), "text"));
		Assert.Contains("scene: Garage", LastShow(o));
		o = run.Run("load Tutorial", "tap btn_next", "tap btn_next", "tap btn_play", "show", "load Tutorial", "tap btn_exit", "show");
		// The first show follows Play, so it must be the Garage; the last follows Exit.
		Assert.Contains("scene: Garage", o.Substring(o.IndexOf("> show")));
		Assert.Contains("scene: TitleScreen", LastShow(o));
	}

	[Fact]
	public void HelpButtonShowsTheSceneHelpOrItsOwn()
	{
		using var run = new PlayerRun();
		string o = run.Run("load Tutorial", "tap btn_help", "show", "tap OK", "tap btn_next", "tap btn_next", "tap btn_help_race", "show");
		// The output before OK holds the Tutorial help alone.
		Assert.Equal("Help_Tutorial", PlayerRun.TextOf(o.Substring(0, o.IndexOf("> tap OK")), "content0"));
		Assert.Equal("Help_Race", PlayerRun.TextOf(o, "content0"));
		// Exactly one OK must show, so the race help doesn't stack on the first popup.
		Assert.Single(LastShow(o).Split('\n'), l => l.StartsWith("touch: OK"));
	}

	[Fact]
	public void EscapeAsksToQuitAndTheGameGoesOn()
	{
		using var run = new PlayerRun();
		// The wait lets the alert appear while the scene stays the Garage.
		string o = run.Run("key escape", "wait 1", "show");
		Assert.Contains("log: Alert: Quit / Are you sure you want to quit? [Quit] [Cancel]", o);
		Assert.Contains("scene: Garage", LastShow(o));
	}

	// The status service switches the ads on a frame after the start: the Garage's listener asks the boot scene's ad
	// controller for an ad too (as each visit does), the Tutorial's Tapjoy banner starts, and nothing shows.
	[Fact]
	public void AdsShowNothing()
	{
		using var run = new PlayerRun();
		string o = run.Run("load Tutorial", "show", "load Garage");
		Assert.Contains("log: Garage: showAd", o);
		// Three ad requests in all: one per Garage visit and one from the Tutorial.
		Assert.Equal(3, o.Split('\n').Count(l => l.StartsWith("log: showAD")));
		Assert.DoesNotContain("Exception", o);
		Assert.DoesNotContain("touch: OK", o);
	}

	// The hidden confirm does nothing; player 1 is picked (no name yet: the name popup), the name is typed and saved in
	// "CreatePlayer", shown back in "SelectPlayer", deleted there; Back returns to "TitleScreen".
	[Fact]
	public void LegacyScreensNameAndDeletePlayerOne()
	{
		using var run = new PlayerRun();
		string o = run.Run("load SelectPlayer", "tap confirm", "show", "tap player", "tap cancel", "tap back",
			"load CreatePlayer", "type Ann", "tap save", "load SelectPlayer", "show");
		string first = o.Substring(0, o.IndexOf("> tap player"));
		Assert.Contains("scene: SelectPlayer", first);   // the hidden confirm does nothing
		Assert.Equal("Empty", PlayerRun.TextOf(first, "playername"));
		Assert.Equal("Ann", PlayerRun.TextOf(o, "playername"));
		Assert.Equal("Ann", Prefs(run, "player1"));
		o = run.Run("load SelectPlayer", "tap delete", "tap confirm", "show", "tap back", "show");
		Assert.Equal("Empty", PlayerRun.TextOf(o, "playername"));
		// A deleted player keeps the key with an empty value, unlike a missing key, which yields
		// null.
		Assert.Equal("", Prefs(run, "player1"));
		Assert.Contains("scene: TitleScreen", LastShow(o));
	}
}
