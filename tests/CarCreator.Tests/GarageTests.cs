// The start into the Garage, the Garage's car slots, factory, naming, deleting and exits and the
// marketing plans, each through the player. A car is made as a player makes one: Create → CreateCar → Back →
// Save → the Garage asks for its name.
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

/// <summary>
/// Each test builds its own PlayerRun and checks two things: the screens printed by its show
/// commands, and the files cardata.xml and savedata.xml it leaves behind. The tests that start from
/// PlayerRun.MakeCar find a car named Bolt in slot 0.
/// </summary>
public class GarageTests
{
	/// <summary>
	/// Assigns plan 1 to the current car, then plan 2 paid with coins, each confirmed and thanked.
	/// After this, the third-plan test expects 1935 coins, which is 50 below the 1985 a new player
	/// starts with.
	/// </summary>
	static readonly string[] TwoPlans = { "tap btn_marketing", "tap btn#1", "tap buyConfirmationConfirmButton", "tap thankConfirmButton",
		"tap btn#2", "tap buyByCoinButton", "tap buyConfirmationConfirmButton", "tap thankConfirmButton" };

	/// <summary>
	/// Element gives null for a missing child, so a name not at the root of savedata.xml fails with
	/// a NullReferenceException rather than returning empty text.
	/// </summary>
	static string Save(PlayerRun run, string element) { return XDocument.Parse(run.ReadFile("savedata.xml")).Root.Element(element).Value; }
	/// <summary>
	/// Every carName element in document order, one per slot; a new player has eight, all empty.
	/// </summary>
	static string[] CarNames(PlayerRun run) { return XDocument.Parse(run.ReadFile("cardata.xml")).Descendants("carName").Select(e => e.Value).ToArray(); }
	/// <summary>
	/// The (int) cast throws on text that is not an integer; a value of -1 is what these tests
	/// expect once a plan is freed.
	/// </summary>
	static int[] PlanCars(PlayerRun run) { return XDocument.Parse(run.ReadFile("savedata.xml")).Root.Element("marketingChoiceCarIndexes").Elements().Select(e => (int)e).ToArray(); }

	[Fact]
	public void NewPlayerStartsInTheGarageWithDefaultSavesAndASecondStartLoadsThem()
	{
		using var run = new PlayerRun();
		string o = run.Run("show");
		Assert.Contains("scene: Garage", o);
		Assert.Equal("400", PlayerRun.TextOf(o, "carPoint"));
		Assert.Equal("Create", PlayerRun.TextOf(o, "btn_create"));
		Assert.StartsWith("Welcome to Car Creator!", PlayerRun.TextOf(o, "tutorialText"));
		Assert.DoesNotContain("Exception", o);
		// The defaults a fresh save holds are 1985 coins, 400 carPoint and player level 1.
		Assert.Equal(new[] { "1985", "400", "1" }, new[] { Save(run, "coins"), Save(run, "carPoint"), Save(run, "playerLevel") });
		Assert.Equal(Enumerable.Repeat("", 8), CarNames(run));
		// The file is edited on disk between two Run calls. The show that follows must print 77,
		// so the game reads savedata.xml again on the next start instead of keeping 400.
		File.WriteAllText(Path.Combine(run.Folder, "savedata.xml"), run.ReadFile("savedata.xml").Replace("<carPoint>400<", "<carPoint>77<"));
		Assert.Equal("77", PlayerRun.TextOf(run.Run("show"), "carPoint"));
	}

	[Fact]
	public void CreateSaveAndNameACarAfterTheEmptyNameWarning()
	{
		using var run = new PlayerRun();
		// A bare type command enters an empty name, which raises the warning. After the warning is
		// dismissed, enterNameBtn reopens the name dialog for the second try with Bolt.
		string[] s = PlayerRun.Shows(run.Run("tap btn_create", "show", "tap backButton", "tap backSaveButton", "wait 1", "type", "tap enterNameConfirmButton", "show",
			"tap warningConfirmButton", "tap enterNameBtn", "wait 1", "type Bolt", "show", "tap enterNameConfirmButton", "show"));
		Assert.Contains("scene: CreateCar", s[0]);
		// While the warning is up, only its own button takes touches; the name dialog's confirm
		// button behind it does not.
		Assert.Contains("touch: warningConfirmButton", s[1]);
		Assert.DoesNotContain("touch: enterNameConfirmButton", s[1]);
		Assert.Equal("Bolt", PlayerRun.TextOf(s[2], "enterNameLabel"));
		Assert.DoesNotContain("enterName", s[3]);
		Assert.Equal("Bolt", PlayerRun.TextOf(s[3], "carName"));
		// Once its slot holds a car, the Create button reads Factory.
		Assert.Equal("Factory", PlayerRun.TextOf(s[3], "btn_create"));
		Assert.Equal("Bolt", CarNames(run)[0]);
	}

	// Slot 1 is empty (name bar blank, "Create", the four covers); its factory makes the car of slot 1; back to slot 0.
	[Fact]
	public void DragToAnotherSlotMakeItsCarAndDragBack()
	{
		using var run = new PlayerRun();
		run.Run(PlayerRun.MakeCar);
		// A drag of -100 on scroll moves one slot to the right, to slot 1, and a drag of +100
		// returns to slot 0.
		string[] s = PlayerRun.Shows(run.Run("drag scroll -100 0", "show", "tap btn_create", "tap backButton", "tap backSaveButton", "wait 1", "type Two",
			"tap enterNameConfirmButton", "show", "drag scroll 100 0", "show"));
		Assert.Equal("", PlayerRun.TextOf(s[0], "carName"));
		Assert.Equal("Create", PlayerRun.TextOf(s[0], "btn_create"));
		foreach (string cover in new[] { "lockDelete", "lockRacing", "lockMarketing", "lockFreeDrive" })
			Assert.Contains("touch: " + cover, s[0]);
		Assert.Equal("Two", PlayerRun.TextOf(s[1], "carName"));
		Assert.DoesNotContain("touch: lockDelete", s[1]);
		Assert.Equal("Bolt", PlayerRun.TextOf(s[2], "carName"));
		Assert.Equal("Factory", PlayerRun.TextOf(s[2], "btn_create"));
		// Take(2) checks that the second car went to slot 1 and did not overwrite slot 0.
		Assert.Equal(new[] { "Bolt", "Two" }, CarNames(run).Take(2));
	}

	// Delete asks first (Cancel keeps the car); confirmed, it empties the slot and frees the car's running plan.
	[Fact]
	public void DeleteACarAfterConfirmation()
	{
		using var run = new PlayerRun();
		run.Run(PlayerRun.MakeCar);
		// A plan is assigned first, so the confirmed delete also has a running plan to free; the
		// check at the end of this test covers that.
		string[] s = PlayerRun.Shows(run.Run("tap btn_marketing", "tap btn#1", "tap buyConfirmationConfirmButton", "tap thankConfirmButton", "tap quitButton",
			"tap btn_delete", "show", "tap deleteCarCancelButton", "show", "tap btn_delete", "tap deleteCarConfirmButton", "show", "tap btn_commercial", "show"));
		Assert.Contains("touch: deleteCarConfirmButton", s[0]);
		Assert.Equal("Bolt", PlayerRun.TextOf(s[1], "carName"));
		Assert.DoesNotContain("touch: deleteCar", s[1]);
		Assert.Equal("", PlayerRun.TextOf(s[2], "carName"));
		Assert.Equal("Create", PlayerRun.TextOf(s[2], "btn_create"));
		Assert.Equal("", CarNames(run)[0]);
		// The first itemID of slot 0's parts is reset to -1, the empty-part value.
		Assert.Equal("-1", XDocument.Parse(run.ReadFile("cardata.xml")).Descendants("itemID").First().Elements().First().Value);
		Assert.All(PlanCars(run), c => Assert.Equal(-1, c));
		Assert.Contains("scene: Garage", s[3]);   // Commercial needs a car too
	}

	[Fact]
	public void GarageButtonsOpenTheirScenes()
	{
		using var run = new PlayerRun();
		run.Run(PlayerRun.MakeCar);
		// The loop counts on each Run beginning in the Garage again, since every tap in it names a
		// Garage button.
		foreach (var (button, scene) in new[] { ("btn_lap", "FreeModeSelection"), ("btn_freeDrive", "MG_3"), ("btn_commercial", "Tour"), ("btn_back", "TitleScreen") })
			Assert.Contains("scene: " + scene, PlayerRun.Shows(run.Run("tap " + button, "show"))[0]);
		// Options opens no new scene: it adds an Option3D clone over the Garage.
		Assert.Contains("Option3D(Clone)/", PlayerRun.Shows(run.Run("tap btn_options", "show"))[0]);
	}

	[Fact]
	public void AssignAPlanSpeedItUpAndGetPaid()
	{
		using var run = new PlayerRun();
		run.Run(PlayerRun.MakeCar);
		// Flyers runs 20 seconds. After the speed-up, waiting 1.5 seconds is enough for it to
		// finish, and the OK dialog reports the profit in content0.
		string[] s = PlayerRun.Shows(run.Run("tap btn_marketing", "show", "tap btn#1", "tap buyConfirmationConfirmButton", "tap thankConfirmButton", "show",
			"tap btn#1", "tap speedUpMarketingButton", "tap buyConfirmationConfirmButton", "tap thankConfirmButton", "wait 1.5", "show", "tap OK", "tap quitButton", "show"));
		Assert.Contains("/btn/title | Flyers", s[0]);
		Assert.Contains("/btn/time | 20 sec", s[0]);
		Assert.Contains("/price/coin price | 25", s[0]);
		Assert.Contains("level lock/label | Requires Level 2", s[0]);
		// The seconds are left open with \d\d because the countdown has already begun by the time
		// show runs.
		Assert.Matches(@"/btn/time \| Time Remaining: 00:00:\d\d", s[1]);
		Assert.Contains("/btn/car name | Bolt", s[1]);
		Assert.Equal("Flyers", PlayerRun.TextOf(s[2], "content2"));
		Assert.Equal("Bolt", PlayerRun.TextOf(s[2], "content3"));
		int profit = int.Parse(PlayerRun.TextOf(s[2], "content0"));
		Assert.True(profit > 0);
		// The coins are the start, less the 25-coin Flyers price, plus the reported profit; a
		// profit of 40 would give 2000.
		Assert.Equal((1985 - 25 + profit).ToString(), Save(run, "coins"));
		// 399 is the starting 400 carPoint less one spent in this sequence.
		Assert.Equal("399", Save(run, "carPoint"));
		Assert.All(PlanCars(run), c => Assert.Equal(-1, c));
		// After quitButton is tapped the plan list is gone, and no countdown remains.
		Assert.DoesNotContain("quitButton", s[3]);
		Assert.DoesNotContain("Time Remaining", s[3]);
	}

	// Two plans a car: the third is refused; a level-locked plan does nothing; Cancel frees a running plan.
	[Fact]
	public void AThirdPlanIsRefusedALockedOneDoesNothingAndCancelFreesOne()
	{
		using var run = new PlayerRun();
		run.Run(PlayerRun.MakeCar);
		// btn#3 asks for a third plan, and btn#4 is level-locked. Then btn#2's running plan is
		// cancelled through its confirm dialog.
		string[] s = PlayerRun.Shows(run.Run(TwoPlans.Concat(new[] { "tap btn#3", "show", "tap messageConfirmButton", "tap btn#4", "show",
			"tap btn#2", "tap cancelConfirmButton", "show" }).ToArray()));
		Assert.Equal("Too many marketing plans\\nare assigned to this car", PlayerRun.TextOf(s[0], "messageDialogLabel"));
		Assert.DoesNotContain("PurchaseViewController/", s[1]);
		Assert.DoesNotContain("cancelDialog/", s[1]);
		// Splitting on a phrase gives one more part than there are occurrences, so this line
		// counts two running plans before the cancel and the next line counts one after it.
		Assert.Equal(2, s[1].Split("Time Remaining").Length - 1);
		Assert.Equal(1, s[2].Split("Time Remaining").Length - 1);
		Assert.Equal("1935", Save(run, "coins"));
	}

	[Fact]
	public void GoToMarketingFromTheNoCoinDialogOpensTheGarageWithTheList()
	{
		using var run = new PlayerRun();
		run.Run(PlayerRun.MakeCar);
		// Tapping buyButton on the third wheel item brings up the dialog that offers
		// gotoMarketingButton instead of a purchase.
		string[] s = PlayerRun.Shows(run.Run("tap btn_create", "tap pageicon#2", "tap icon#3", "tap buyButton", "show", "tap gotoMarketingButton", "show"));
		Assert.Contains("touch: gotoMarketingButton", s[0]);
		Assert.Contains("scene: Garage", s[1]);
		// A touchable quitButton shows the marketing list is open on arrival, not just the Garage.
		Assert.Contains("touch: quitButton", s[1]);
		Assert.Contains("/btn/title | Flyers", s[1]);
	}
}
