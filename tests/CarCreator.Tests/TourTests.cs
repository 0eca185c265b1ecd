// Commercial and tour mode. A car is made as a player makes one (Garage → Create → Back → Save → name); the
// Garage's Commercial plays it on its path; `load Tour` opens the tour, where the orbit camera shows in the screen point
// at which the billboard beside the car is touched.
using System.Linq;
using Xunit;

public class TourTests
{


	[Fact]
	public void CommercialShowsTheCarsNameInTheCreditsAndReturnsToTheGarage()
	{
		using var run = new PlayerRun();
		// The credits carry no name at 23.4 s, show it by 24.4 s, and the Garage is back by 27 s.
		string[] s = PlayerRun.Shows(run.Run(PlayerRun.MakeCar.Concat(new[] { "tap btn_commercial", "show", "wait 23.4", "show", "wait 1", "show", "wait 2.6", "show" }).ToArray()));
		Assert.Contains("scene: Tour", s[0]);
		// The commercial hides the tour's reset button.
		Assert.DoesNotContain("btn_reset", s[0]);
		Assert.Null(PlayerRun.TextOf(s[1], "creditCarName"));
		Assert.Equal("Bolt", PlayerRun.TextOf(s[2], "creditCarName"));
		Assert.Contains("scene: Tour", s[2]);
		Assert.Contains("scene: Garage", s[3]);
		// Player prefs lines read key, type and value, separated by tabs.
		Assert.Contains("completeAction_CommercialMode\tint\t1", run.ReadFile("playerprefs.txt"));
	}

	[Fact]
	public void TourDragTurnsTheCameraResetPutsItBackAndThePhotoIsSaved()
	{
		using var run = new PlayerRun();
		string o = run.Run(PlayerRun.MakeCar.Concat(new[] { "load Tour", "tap billboard", "drag billboard 200 50", "tap billboard", "tap btn_reset",
			"tap billboard", "tap Btn_TakePhoto", "show" }).ToArray());
		// Indices assume one pointer line for each tap and one for the drag, so 2 follows the drag
		// and 3 follows the reset.
		string[] at = o.Split('\n').Where(l => l.StartsWith("pointer: billboard")).ToArray();
		Assert.NotEqual(at[0], at[2]);
		Assert.Equal(at[0], at[3]);
		Assert.Equal(new[] { "Photo", "The photo is saved to your camera roll" }, new[] { PlayerRun.TextOf(o, "content0"), PlayerRun.TextOf(o, "content1") });
	}
}
