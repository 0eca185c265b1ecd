// Lap mode and the race, free drive and level up. A car is made as a player makes one
// (Garage → Create → Back → Save → name); the lap race goes Garage → Lap → a track. The car's contacts with checkpoints,
// pads and volumes, and its jumps, are the player's contact / move / ground commands. What no text shows (the wheels'
// steer angle, a hidden pad, the car's place) is read in the process, through the same start.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// A lap only counts in this order.
	/// </summary>
	static readonly string[] Lap = { "contact CheckPt#2", "contact CheckPt#3", "contact CheckPt#1" };   // orders 1, 2, then 0: the lap line
	static readonly string[] ToTrack1 = PlayerRun.MakeCar.Concat(new[] { "tap btn_lap", "tap track_1", "wait 2" }).ToArray();

	static string Save(PlayerRun run, string element) { return XDocument.Parse(run.ReadFile("savedata.xml")).Root.Element(element).Value; }
	/// <summary>
	/// Strings and string arrays are flattened into one list, and any other type throws on the
	/// cast.
	/// </summary>
	static string[] Cmds(params object[] parts) { return parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray(); }

	[Fact]
	public void RaceTrack1InOrderToTheFinishForTheRewardAndABestTime()
	{
		using var run = new PlayerRun();
		// Track 2 is tapped while locked at level 1, so the scene stays on the track menu.
		string[] s = PlayerRun.Shows(run.Run(Cmds(PlayerRun.MakeCar, "tap btn_lap", "tap btn_info", "tap track_2", "show", "tap track_1", "show", "wait 2",
			"contact CheckPt#3", "contact CheckPt#2", "show", "contact CheckPt#1", "contact CheckPt#2", "show", "contact CheckPt#3", "contact CheckPt#1", "show",
			Lap, Lap, "wait 3", "show", "tap TopScores", "show", "tap Confirm", "show")));
		Assert.Contains("scene: FreeModeSelection", s[0]);                  // track 2 is covered at level 1
		Assert.Contains("touch: lock_2", s[0]);
		Assert.StartsWith("Race the laps", PlayerRun.TextOf(s[0], "InfoPanel"));
		Assert.Contains("scene: MG_3", s[1]);
		Assert.Equal("Ready", PlayerRun.TextOf(s[1], "goText"));
		Assert.Equal("1/3", PlayerRun.TextOf(s[1], "lap"));
		Assert.Equal("Next CheckPt:1", PlayerRun.TextOf(s[2], "checkPt"));     // 2 then 1 out of order: neither counts
		Assert.Equal("GO!", PlayerRun.TextOf(s[2], "goText"));
		Assert.Equal("Next CheckPt:2", PlayerRun.TextOf(s[3], "checkPt"));     // back on the last one passed, then 1 counts
		Assert.Equal("2/3", PlayerRun.TextOf(s[4], "lap"));
		Assert.StartsWith("Lap Time: 00'0", PlayerRun.TextOf(s[4], "lapTime"));
		Assert.Equal("2", PlayerRun.TextOf(s[5], "description"));
		Assert.Matches("^00'0\\d\"\\d{3}$", PlayerRun.TextOf(s[5], "time"));
		Assert.Equal("New Record!", PlayerRun.TextOf(s[5], "NewRecord"));
		Assert.Equal("Race Track A", PlayerRun.TextOf(s[6], "lapName"));
		Assert.Equal("1. Bolt", PlayerRun.TextOf(s[6], "rank1Name"));
		Assert.Equal(PlayerRun.TextOf(s[5], "time"), PlayerRun.TextOf(s[6], "rank1Time"));
		Assert.Contains("scene: FreeModeSelection", s[7]);
		// 400 + 2 CP reward = 402.
		Assert.Equal(new[] { "402", "2" }, new[] { Save(run, "carPoint"), Save(run, "annualRacingIncome") });
		// The best time is kept per track in PlayerPrefs.
		Assert.Contains("createACar3D_RacingTrackType_1_BestTime\tfloat\t", run.ReadFile("playerprefs.txt"));
	}

	// A slower second race keeps the best time (shown from the start) and has no new-record mark; Replay counts a race.
	[Fact]
	public void ASlowerRaceKeepsTheBestTimeAndReplayRacesAgain()
	{
		using var run = new PlayerRun();
		string first = PlayerRun.Shows(run.Run(Cmds(ToTrack1, Lap, Lap, Lap, "wait 3", "show")))[0];
		// The 5 s wait makes this race slower than the first. Replay then starts a third race
		// without finishing it.
		string[] s = PlayerRun.Shows(run.Run(Cmds("tap btn_lap", "tap track_1", "show", "wait 5", Lap, Lap, Lap, "wait 3", "show", "tap Replay", "show")));
		Assert.Equal(PlayerRun.TextOf(first, "time"), PlayerRun.TextOf(s[0], "bestTime"));
		Assert.Null(PlayerRun.TextOf(s[1], "NewRecord"));
		Assert.Equal("2", PlayerRun.TextOf(s[1], "description"));
		Assert.Equal("Ready", PlayerRun.TextOf(s[2], "goText"));
		// Each finished race gives 2 CP: 400 + 2 + 2 = 404. The unfinished replay still counts in
		// totalPlayRace.
		Assert.Equal(new[] { "404", "3" }, new[] { Save(run, "carPoint"), Save(run, "totalPlayRace") });
	}

	[Fact]
	public void PauseStopsTheTimerHelpShowsTheRaceHelpQuitGoesToTheTracks()
	{
		using var run = new PlayerRun();
		string[] s = PlayerRun.Shows(run.Run(Cmds(ToTrack1, "tap pause", "show", "wait 2", "show", "tap Help", "show", "tap OK", "tap Resume", "wait 1", "show",
			"tap pause", "tap Quit", "show", "tap btn_back", "show")));
		foreach (string b in new[] { "Resume", "Help", "Options", "Quit" }) Assert.Contains("touch: " + b + " | PauseMenu/" + b, s[0]);
		// The timer doesn't move during the 2 s waited while paused.
		Assert.Equal(PlayerRun.TextOf(s[0], "timer"), PlayerRun.TextOf(s[1], "timer"));
		Assert.StartsWith("Race help", PlayerRun.TextOf(s[2], "title"));
		// After Resume the timer runs again.
		Assert.NotEqual(PlayerRun.TextOf(s[1], "timer"), PlayerRun.TextOf(s[3], "timer"));
		Assert.DoesNotContain("touch: Resume", s[3]);
		Assert.Contains("scene: FreeModeSelection", s[4]);
		Assert.Contains("scene: Garage", s[5]);
	}

	[Fact]
	public void FreeDriveJumpShowsItsHeightAndLengthAndKeepsThePersonalBest()
	{
		using var run = new PlayerRun();
		// With the ground off the car stays in the air. The moves add up: 3 m up, then 4 more up
		// and 6 ahead, so 7 m high and 6 m long.
		string o = run.Run(Cmds(PlayerRun.MakeCar, "tap btn_freeDrive", "wait 2", "show", "ground off", "move \"Drivable Body Bone\" 0 3 0", "show",
			"move \"Drivable Body Bone\" 0 4 6", "show", "ground on", "show", "tap pause", "tap Quit", "show"));
		string[] s = PlayerRun.Shows(o);
		Assert.Equal(new[] { "0m", "0m" }, new[] { PlayerRun.TextOf(s[0], "highJumpBest"), PlayerRun.TextOf(s[0], "longJumpBest") });
		Assert.Equal("3m", PlayerRun.TextOf(s[1], "highJumpScore"));
		Assert.Equal(new[] { "7m", "7m", "6m", "6m" }, new[] { "highJumpScore", "highJumpBest", "longJumpScore", "longJumpBest" }.Select(n => PlayerRun.TextOf(s[2], n)));
		// The online high score is out of reach, and the run only prints this.
		Assert.Contains("Cannot fetch online high score", o);
		Assert.Contains("scene: Garage", s[4]);
		Assert.Contains("highestScore_highJumpScore\tfloat\t7", run.ReadFile("playerprefs.txt"));
		string again = PlayerRun.Shows(run.Run("tap btn_freeDrive", "show", "ground off", "move \"Drivable Body Bone\" 0 5 0", "ground on", "show"))[1];
		Assert.Equal(new[] { "7m", "6m" }, new[] { PlayerRun.TextOf(again, "highJumpBest"), PlayerRun.TextOf(again, "longJumpBest") });   // 5 m: no new best
	}

	// A speed-test result of 100 CP brings 100 exp: level 2 with 200 coins, and track 2's cover is gone, track 3's stays.
	[Fact]
	public void AResultPastTheLevel2ThresholdLevelsUpAndOpensTheTrack2Cover()
	{
		using var run = new PlayerRun();
		// The car is pushed 2000 along z, and the 25 s wait lets the speed test end with a result
		// of 100.
		string o = run.Run(Cmds(PlayerRun.MakeCar, "load SpeedTest", "wait 3", "move \"Drivable Body Bone\" 0 0 2000", "wait 25", "show", "tap OK",
			"tap Confirm", "wait 1", "show", "tap track_2", "show"));
		string[] s = PlayerRun.Shows(o);
		Assert.Equal(new[] { "100", "2!", "200" }, new[] { "description", "content0", "content1" }.Select(n => PlayerRun.TextOf(s[0], n)));
		Assert.Contains("scene: FreeModeSelection", s[1]);
		Assert.DoesNotContain("lock_2", s[1]);
		Assert.Contains("touch: lock_3", s[1]);
		// 1985 + 200 level-up coins = 2185, and 400 + 100 CP result = 500.
		Assert.Equal(new[] { "2", "2185", "500" }, new[] { Save(run, "playerLevel"), Save(run, "coins"), Save(run, "carPoint") });
		Assert.Contains("Use leaderboard ID: carcreator3d.lap2", o);   // the opened track races
		Assert.Contains("touch: Ground | RacingTrack_2(Clone)/Ground", s[2]);
	}

	// In the process: the level-up event opens a cover while its scene is shown; level 5 brings CP and the decorate popup.
	[Fact]
	public void LevelUpOpensACoverLiveAndEveryFifthLevelAddsTheDecoratePopup()
	{
		using var game = new InProcess();
		string[] s = PlayerRun.Shows(game.Run("load FreeModeSelection", "show"));
		Assert.Contains("touch: lock_2", s[0]);
		// The last argument, 1000, takes level 1 to 5 in one call.
		MainClass.sharedInstance.minigameUpdate(0, 0, 0, 1000);
		s = PlayerRun.Shows(game.Run("wait 1.5", "show", "tap OK", "show"));
		Assert.DoesNotContain("lock_2", s[0]);
		Assert.DoesNotContain("lock_3", s[0]);
		Assert.Equal(new[] { "5!", "1400", "15" }, new[] { "content0", "content1", "content2" }.Select(n => PlayerRun.TextOf(s[0], n)));
		Assert.Equal("Always Great to Decorate!", PlayerRun.TextOf(s[1], "content0"));
		game.Run("tap OK");
		Assert.Equal(5, MainClass.sharedInstance.currentSaveData.playerLevel);
	}

	// In the process: tilt steers in the default (tilt) mode; after Options → Touch the held wheels steer; brake, drift,
	// turbo only when ready; a boost pad boosts and hides for 10 s; leaving the track, or 3 s on the roof, puts the car back
	// on the last checkpoint.
	[Fact]
	public void SteerBrakeDriftTurboBoostPadAndRespawn()
	{
		using var made = new PlayerRun();
		made.Run(PlayerRun.MakeCar);
		// The game starts from the saves of the player run, so the car made there exists.
		using var game = new InProcess(made.Folder);
		// A new player is in tilt mode, so a tilt steers.
		game.Run("load FreeModeSelection", "tap track_1", "wait 2", "tilt 0 0.8 -1");
		CarControl car = (CarControl)UnityEngine.Object.FindObjectOfType(typeof(CarControl));
		WheelCollider front = car.getWheel(WheelPosition.FL);
		Assert.True(front.steerAngle > 0);
		game.Run("tilt 0 -0.8 -1");
		Assert.True(front.steerAngle < 0);
		// Turbo is tapped before it is ready and must not boost.
		game.Run("tilt 0 0 -1", "tap turbo", "tap pause", "tap Options", "tap Control", "tap Touch", "tap ControlBack", "tap Back", "tap Resume", "press left_wheel");
		Assert.False(car.isBoosting());
		float held = front.steerAngle;
		game.Run("wait 0.5");
		// Holding the left wheel keeps turning further left.
		Assert.True(front.steerAngle < held && held < 0);
		game.Run("release", "press right_wheel");
		Assert.True(front.steerAngle > 0);
		game.Run("release", "press brake");
		// Braking gives the rear wheels negative torque.
		Assert.True(car.getWheel(WheelPosition.RL).motorTorque < 0);
		game.Run("release", "press drift");
		Assert.True(car.isDrifting());
		// After 3 s the turbo is ready, and it ends the drift.
		game.Run("release", "wait 3", "tap turbo");
		Assert.False(car.isDrifting());
		Assert.True(car.isBoosting());
		RacingItemBoost pad = (RacingItemBoost)UnityEngine.Object.FindObjectOfType(typeof(RacingItemBoost));
		game.Run("wait 1.5", "contact Boost");
		Assert.True(car.isBoosting() && !pad.renderer.enabled);
		// The pad pushes the torque beyond the car's usual maximum.
		Assert.True(car.getWheel(WheelPosition.RL).motorTorque > car.netCarSpecModifier.maxWheelTorque);
		// The pad stays hidden for 10 s.
		game.Run("wait 10");
		Assert.True(pad.renderer.enabled);
		Transform body = car.getCarBody().transform;
		// Order 1 is CheckPt#2, the one contacted next.
		Transform cp = UnityEngine.Object.FindObjectsOfType(typeof(RacingCheckPt)).Cast<RacingCheckPt>().First(c => c.checkOrder == 1).transform;
		game.Run("contact CheckPt#2", "move \"Drivable Body Bone\" 50 0 0", "contact LeaveTrack", "wait 1");
		// Only x and z are compared, so the height may differ.
		Assert.Equal(new[] { cp.position.x, cp.position.z }, new[] { body.position.x, body.position.z });
		// The car is turned 120° about z onto its roof. After 2 s it must still lie there.
		game.Run("turn \"Drivable Body Bone\" 0 0 120", "wait 2");
		Assert.NotEqual(cp.eulerAngles, body.eulerAngles);
		game.Run("wait 2");
		Assert.Equal(cp.eulerAngles, body.eulerAngles);    // 3 s on its roof: back on the checkpoint
		game.Run("tap pause", "tap Quit");
	}
}
