// The speed test and the older free drive, opened with `load` once a car is made as a player makes one. The
// speed test's touches land in the middle of their windows: GO 2.2-2.5 s after the load; then each session waits 0.5 s
// and the needle sweeps 0°→120° in 1.15 s (sections of 20°) and back. What no text shows in the free drive (steer angles, torque, the
// car's place, time scale) is read in the process, through the same start.
using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class SpeedTestTests
{
	/// <summary>
	/// Prefixes every test with the steps that make a car, so each load starts from a made car.
	/// </summary>
	static string[] Cmds(params string[] more) { return PlayerRun.MakeCar.Concat(more).ToArray(); }
	/// <summary>
	/// Reads the car points from the save file written by the finished run.
	/// </summary>
	static string CP(PlayerRun run) { return XDocument.Parse(run.ReadFile("savedata.xml")).Root.Element("carPoint").Value; }

	// A touch right after GO, then three in the swipe sessions (OK, a swipe at Good, Excellent); the car driven 400 m.
	[Fact]
	public void TimedTouchesBoostTheCarAndTheDistanceIsPaidInCP()
	{
		using var run = new PlayerRun();
		// With the needle resting 0.5 s, 0.57 s is 0.07 s into the sweep (about 7°), 1.4 s is
		// about 94° and 1.62 s about 117°.
		string o = run.Run(Cmds("load SpeedTest", "wait 2.35", "tap meter", "wait 0.57", "tap meter", "wait 1.4", "drag meter 0 400", "wait 1.62", "tap meter",
			"show", "wait 7", "move \"Drivable Body Bone\" 0 0 400", "wait 8", "show", "tap Confirm", "show"));
		string[] lines = o.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
		// The log spells "Exellent" this way, so the search must match it.
		int[] at = new[] { "log: Swipe begins in GO section", "log: OK", "log: Good", "log: Exellent", "log: End game" }.Select(l => Array.IndexOf(lines, l)).ToArray();
		// IndexOf gives -1 for a missing line, so a missing log fails either the first check or
		// the ordering.
		Assert.True(at[0] > 0 && at.Zip(at.Skip(1), (a, b) => a < b).All(x => x), string.Join(",", at));
		string[] s = PlayerRun.Shows(o);
		Assert.Equal("Excellent!", PlayerRun.TextOf(s[0], "excellent"));
		// The made car holds 400 CP when nothing is driven; here 400 m pay 20, so the save reaches
		// 420.
		Assert.Equal("20", PlayerRun.TextOf(s[1], "description"));
		Assert.Equal("420", CP(run));
		Assert.Contains("scene: FreeModeSelection", s[2]);
	}

	// Too early in a session is Poor; the finish line answers only once it is out, and ends the run at once; no distance
	// driven earns nothing; Replay starts again.
	[Fact]
	public void PoorTouchFinishLineContactAndReplay()
	{
		using var run = new PlayerRun();
		// "wait 0.38" falls inside the 0.5 s rest before the sweep, so the touch counts as Poor.
		string o = run.Run(Cmds("load SpeedTest", "wait 2.35", "tap meter", "wait 0.38", "tap meter", "wait 7", "contact finishLine", "wait 8",
			"contact finishLine", "wait 3", "show", "tap Replay", "show"));
		Assert.Contains("log: Poor", o);
		// The first contact comes while the finish line is still inactive and must have no effect.
		Assert.Contains("> contact finishLine\nno object finishLine (inactive)", o.Replace("\r", ""));
		Assert.Contains("> contact finishLine\nlog: End game", o.Replace("\r", ""));
		string[] s = PlayerRun.Shows(o);
		Assert.Equal("0", PlayerRun.TextOf(s[0], "description"));
		Assert.Equal("400", CP(run));
		// The boosts left are shown as two digits.
		Assert.Equal("03", PlayerRun.TextOf(s[1], "boostsLeft"));
	}

	[Fact]
	public void ACoinTouchedInFreeDriveVanishes()
	{
		using var run = new PlayerRun();
		string[] s = PlayerRun.Shows(run.Run(Cmds("load FreeDrive", "show", "contact coin", "show")));
		// The listing order of the coins is the order the contact uses, so the first one is the
		// one removed.
		string[] before = s[0].Split('\n').Where(l => l.StartsWith("touch: coin |")).ToArray();
		Assert.Equal(3, before.Length);
		// The two remaining coins must keep their order.
		Assert.Equal(before.Skip(1), s[1].Split('\n').Where(l => l.StartsWith("touch: coin |")));
	}

	// Tilt steers in the default (tilt) mode; after Options → Touch the held wheel steers; the brake reverses; Reset puts
	// the car back at the start; pause stops time until Resume; Quit goes to FreeModeSelection with time running.
	[Fact]
	public void FreeDriveTiltWheelBrakeResetPauseAndQuit()
	{
		// Runs in the process so steer angles, torque, positions and time scale can be read
		// directly.
		using var game = new InProcess();
		// The tilt is applied before the wheel is found, so the first steer angle comes from the
		// tilt alone.
		foreach (string c in Cmds("load FreeDrive", "tilt 0 0.8 -1")) Program.Command(c);
		CarControl car = (CarControl)UnityEngine.Object.FindObjectOfType(typeof(CarControl));
		WheelCollider front = car.getWheel(WheelPosition.FL);
		Assert.True(front.steerAngle > 0);
		// Levelling the tilt first keeps it from adding to the wheel's steering; Resume restores
		// time before the wheel is held.
		foreach (string c in new[] { "tilt 0 0 -1", "tap Pause", "tap Options", "tap Control", "tap Touch", "tap ControlBack", "tap Back", "tap Resume", "press left_wheel" })
			Program.Command(c);
		Assert.True(front.steerAngle < 0);
		// The wheel is let go before the brake, so only one control is held at a time.
		Program.Command("release");
		Program.Command("press Brake");
		// A negative rear motor torque is the reverse drive.
		Assert.True(car.getWheel(WheelPosition.RL).motorTorque < 0);
		Program.Command("release");
		Transform body = car.carBody.transform, start = GameObject.Find("startPoint").transform;
		Program.Command("move \"Drivable Body Bone\" 0 0 50");
		Assert.NotEqual(start.position, body.position);
		Program.Command("tap Reset");
		Assert.Equal(start.position, body.position);
		Program.Command("tap Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.Find("Resume"));
		Program.Command("tap Resume");
		Assert.Equal(1f, Time.timeScale);
		Program.Command("tap Pause");
		Program.Command("tap Quit");
		// Both values sit in one array so a failure shows the scene and the time scale together.
		Assert.Equal(new object[] { "FreeModeSelection", 1f }, new object[] { Application.loadedLevelName, Time.timeScale });
	}
}
