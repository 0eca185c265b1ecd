// Options, prefab/UI/Option3D: music and sound switches kept over a restart; graphics and control settings;
// reset game from the Garage; time stops while the screen is open.
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class OptionTests
{
	static string Prefs(PlayerRun run, string key)
	{
		// Lines of playerprefs.txt read "key\ttype\tvalue". The tab after the key stops a key from
		// matching a longer one, and an absent key gives null.
		string line = run.ReadFile("playerprefs.txt").Split('\n').FirstOrDefault(l => l.StartsWith(key + "\t"));
		// Trim drops a trailing '\r'.
		return line?.Split('\t')[2].Trim();
	}

	[Fact]
	public void MusicAndSoundSwitchedOffStayOffAfterARestart()
	{
		using var run = new PlayerRun();
		// The Garage's Back leads to the title screen, where Options is opened.
		string o = run.Run("tap btn_back", "tap btn_options", "tap Music", "tap SFX", "show");
		Assert.Equal(new[] { "Off", "Off" }, new[] { PlayerRun.TextOf(o, "Music"), PlayerRun.TextOf(o, "SFX") });
		o = run.Run("tap btn_back", "tap btn_options", "show", "tap Music", "show");
		// The part before the tap is from the second start, and Music must still be Off there.
		Assert.Equal("Off", PlayerRun.TextOf(o.Substring(0, o.IndexOf("> tap Music")), "Music"));
		Assert.Equal(new[] { "On", "Off" }, new[] { PlayerRun.TextOf(o, "Music"), PlayerRun.TextOf(o, "SFX") });
		Assert.Equal(new[] { "1", "0" }, new[] { Prefs(run, "isMusicOn"), Prefs(run, "isSoundOn") });
	}

	// Graphic flips Simple/Fastest and the boot scene puts it back on the next start; Touch and Tilt set ControlID and the
	// Control label; a tap in the middle of the slider is sensitivity 1 (0.5 … 1.5).
	[Fact]
	public void GraphicsAndControlSettingsAreSaved()
	{
		using var run = new PlayerRun();
		// One tap on Graphic flips the first-start Simple to Fastest.
		string o = run.Run("tap btn_back", "tap btn_options", "tap Graphic", "tap Control", "tap Touch", "show", "tap Tilt", "tap Slider", "tap ControlBack", "show");
		string touch = o.Substring(0, o.IndexOf("> tap Tilt"));
		Assert.Equal(new[] { "Fastest", "Touch" }, new[] { PlayerRun.TextOf(touch, "Graphic"), PlayerRun.TextOf(touch, "Control") });
		// Tilt shows "Acc" and stores ControlID 2. The middle of 0.5 … 1.5 is 1.
		Assert.Equal(new[] { "Acc", "2", "1" }, new[] { PlayerRun.TextOf(o, "Control"), Prefs(run, "ControlID"), Prefs(run, "ACC_KEY") });
		// After ControlBack the slider takes no touch.
		Assert.DoesNotContain("touch: Slider", o.Substring(o.LastIndexOf("> show")));
		o = run.Run("tap btn_back", "tap btn_options", "show");
		// Both the label and the saved QualityLevel survive a restart.
		Assert.Equal(new[] { "Fastest", "Fastest" }, new[] { PlayerRun.TextOf(o, "Graphic"), Prefs(run, "QualityLevel") });
	}

	// A slider laid along y (axis index 1) follows the finger too: three quarters up is sensitivity 1.25.
	[Fact]
	public void AVerticalSliderSetsTheSensitivity()
	{
		using var run = new InProcess();
		GameObject track = SceneKit.Make("track"), knob = SceneKit.Make("knob", track.transform);
		// The track runs from y -2 to 2, so a hit at y 1 is three quarters along: 0.5 + 0.75 ×
		// (1.5 - 0.5) = 1.25.
		SceneKit.Add<GUI3D_SliderButton>(track, new { slider = knob, startPt = new Vector3(0f, -2f, 0f), endPt = new Vector3(0f, 2f, 0f), defaultValue = 1, minValue = 0.5, maxValue = 1.5, axisIndex = 1 });
		// The wait lets the new component start before the touch reaches it.
		run.Run("wait 0.1");
		track.SendMessage("FingerEnd", new FingerTouch { hitPt = new Vector3(0f, 1f, 0f) });
		Assert.Equal(1.25f, CarControlSetting.GetControlSensitivity());
	}

	[Fact]
	public void ResetGameAfterBuildingACarEmptiesTheSlotAndForgetsTheNames()
	{
		using var run = new PlayerRun();
		// The office names the player Bob first, so the reset has a user name to clear.
		run.Run("tap btn_back", "tap btn_office", "type Bob", "tap enterNameConfirmButton",
			"tap btn_create", "tap backButton", "tap backSaveButton", "wait 1", "type Speedy", "tap enterNameConfirmButton");
		Assert.Contains("<carName>Speedy</carName>", run.ReadFile("cardata.xml"));
		string o = run.Run("tap btn_options", "tap gui3D_btn_resetGame", "show", "tap Reset", "show");
		Assert.Contains("text: message", o);
		Assert.Contains("scene: Garage", o.Substring(o.LastIndexOf("> show")));
		XElement car = XDocument.Parse(run.ReadFile("cardata.xml")).Root.Element("sdcarpart").Elements().First();
		Assert.Equal("", car.Element("carName").Value);
		Assert.All(car.Element("itemID").Elements(), e => Assert.Equal("-1", e.Value));
		XElement save = XDocument.Parse(run.ReadFile("savedata.xml")).Root;
		// The reset clears the user name and puts the level back to 1.
		Assert.Equal(new[] { "", "1" }, new[] { save.Element("userName").Value, save.Element("playerLevel").Value });
	}

	// Outside the Garage there is no Reset game; Back lets time run again, and so does a reset (the Garage isn't frozen).
	[Fact]
	public void OptionsStopTimeUntilBackOrReset()
	{
		using var run = new InProcess();
		run.Run("load TitleScreen");
		Program.Command("tap btn_options");
		// Time stands still while Options is open.
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(GameObject.Find("gui3D_btn_resetGame"));
		Program.Command("tap Back");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("Option3D(Clone)"));

		Program.Command("load Garage");
		OptionScreenManager.GetInstance();
		Program.Command("tap gui3D_btn_resetGame");
		Program.Command("tap Reset");
		// After the reset, time runs again, the scene is still the Garage, and the overlay is
		// gone.
		Assert.Equal(new object[] { 1f, "Garage", null }, new object[] { Time.timeScale, Application.loadedLevelName, GameObject.Find("Option3D(Clone)") });
	}
}
