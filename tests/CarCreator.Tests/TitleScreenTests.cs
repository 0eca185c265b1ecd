// The title screen (name the player, enter the office, company report) and the office building shop,
// each through the player. The Garage's Back opens "TitleScreen".
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class TitleScreenTests
{
	/// <summary>
	/// Names the player "Bob" from a fresh start (Garage Back, then Office), so later starts of the
	/// same run open as a named player.
	/// </summary>
	static readonly string[] NamePlayer = { "tap btn_back", "tap btn_office", "type Bob", "tap enterNameConfirmButton" };

	/// <summary>
	/// Reads one top-level element of savedata.xml in the run's folder; it throws if the file or
	/// the element is missing.
	/// </summary>
	static string Save(PlayerRun run, string element)
	{
		return XDocument.Parse(run.ReadFile("savedata.xml")).Root.Element(element).Value;
	}

	[Fact]
	public void NewPlayerNamesTheCompanyAndReachesTheGarage()
	{
		using var run = new PlayerRun();
		// The show after typing lets TextOf read the name field before it is confirmed; TextOf
		// takes the last matching line in the whole output.
		string o = run.Run("tap btn_back", "show", "tap btn_office", "type Bob", "show", "tap enterNameConfirmButton", "show");
		Assert.Contains("text: playText | UI/MenuPanel/btn_office/playText | Create", o);
		Assert.Equal("Bob", PlayerRun.TextOf(o, "enterNameLabel"));
		// Cutting at the last "> show" limits the check to the final screen, after the name is
		// confirmed.
		Assert.Contains("scene: Garage", o.Substring(o.LastIndexOf("> show")));
		Assert.Equal("Bob", Save(run, "userName"));
	}

	[Fact]
	public void EmptyNameShowsTheWarningWhoseOkReturnsToTheNameDialog()
	{
		using var run = new PlayerRun();
		// Confirm is tapped with nothing typed.
		string o = run.Run("tap btn_back", "tap btn_office", "tap enterNameConfirmButton", "show", "tap warningConfirmButton", "show",
			"tap enterNameCancelButton", "show");
		string[] shows = PlayerRun.Shows(o);
		Assert.Contains("touch: warningConfirmButton", shows[0]);
		// The warning replaces the name dialog instead of stacking on top of it.
		Assert.DoesNotContain("enterNameConfirmButton", shows[0]);
		Assert.Contains("touch: enterNameConfirmButton", shows[1]);
		Assert.DoesNotContain("warningConfirmButton", shows[1]);
		Assert.DoesNotContain("enterName", shows[2]);
		Assert.Contains("scene: TitleScreen", shows[2]);
		// The save is still written, with an empty userName.
		Assert.Equal("", Save(run, "userName"));
	}

	// A named player sees "Office"; the report's figures are the saved ones; Back goes through FrontPage to the Garage.
	[Fact]
	public void NamedPlayerSeesOfficeAndTheReportFromTheSave()
	{
		using var run = new PlayerRun();
		run.Run(NamePlayer);
		// The save is edited between starts, so the report must read totalSales from the file.
		// This needs the exact text "<totalSales>0</totalSales>"; otherwise Replace changes
		// nothing and the 777 check fails.
		System.IO.File.WriteAllText(System.IO.Path.Combine(run.Folder, "savedata.xml"),
			run.ReadFile("savedata.xml").Replace("<totalSales>0</totalSales>", "<totalSales>777</totalSales>"));
		string o = run.Run("tap btn_back", "tap compReportButton", "show", "tap OK", "tap btn_back", "show");
		Assert.Equal("Office", PlayerRun.TextOf(o, "playText"));
		// The third figure, content2, is the edited totalSales.
		Assert.Equal(new[] { "0", "0", "777", "0", "48", "80" }, Enumerable.Range(0, 6).Select(i => PlayerRun.TextOf(o, "content" + i)));
		Assert.Contains("scene: Garage", o.Substring(o.LastIndexOf("> show")));
	}

	[Fact]
	public void BuyBuildingOneAndKeepIt()
	{
		using var run = new PlayerRun();
		// The icon is addressed under "BuildingButton(Clone)"; icon#2 is building index 1.
		string o = run.Run(NamePlayer.Concat(new[] { "tap btn_back", "tap buildingButton", "tap \"BuildingButton(Clone)/icon#2\"",
			"tap buyButton", "tap buyByCoinButton", "show", "tap buyConfirmationConfirmButton", "tap thankConfirmButton",
			"tap doneButton", "show" }).ToArray());
		Assert.Equal("1985", PlayerRun.TextOf(o, "buyConfirmationCurrent"));
		Assert.Equal("1500", PlayerRun.TextOf(o, "buyConfirmationPrice"));
		// After Done, the bought building's sign shows the player's name.
		Assert.Contains("text: sign | PlayerBuilding/Building_1(Clone)/sign | Bob", o.Substring(o.LastIndexOf("> show")));
		Assert.Equal("1", Save(run, "currentBuildingIndex"));
		// 1985 coins minus the 1500 price leaves 485.
		Assert.Equal("485", Save(run, "coins"));
		// Entry 1 of buildingStatus matches currentBuildingIndex 1.
		Assert.Equal("true", XDocument.Parse(run.ReadFile("savedata.xml")).Root.Element("buildingStatus").Elements().ElementAt(1).Element("isPurchased").Value);
	}

	// Done on a building that isn't owned puts back the one shown before.
	[Fact]
	public void DoneOnAnUnownedBuildingPutsBackTheCurrentOne()
	{
		using var run = new PlayerRun();
		string o = run.Run(NamePlayer.Concat(new[] { "tap btn_back", "tap buildingButton", "tap \"BuildingButton(Clone)/icon#3\"",
			"show", "tap doneButton", "show" }).ToArray());
		string[] shows = PlayerRun.Shows(o);
		// icon#3 previews Building_2, which is priced at 300 CP.
		Assert.Contains("PlayerBuilding/Building_2(Clone)/sign", shows[0]);
		Assert.Contains("text: priceLabelCP | UI/BuildingPanel/buyPanel/priceLabelCP | 300", shows[0]);
		Assert.Contains("PlayerBuilding/Building_0(Clone)/sign", shows[1]);
		// The index stays at building 0.
		Assert.Equal("0", Save(run, "currentBuildingIndex"));
	}
}
