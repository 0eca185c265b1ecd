// The factory "CreateCar", from the Garage's Factory button: fit, buy, paint, save and name a car; leave
// without saving; level locks; the next place and the empty item; in the process, the double tap and the drag on the car.
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class FactoryTests
{
	/// <summary>
	/// Buy, choose coins, confirm, then close the thank-you dialog, so the next command starts back
	/// in the factory.
	/// </summary>
	static readonly string[] BuyWithCoins = { "tap buyButton", "tap buyByCoinButton", "tap buyConfirmationConfirmButton", "tap thankConfirmButton" };
	/// <summary>
	/// The wait lets the name dialog open its keyboard, since `type` only fills a keyboard that is
	/// already open.
	/// </summary>
	static readonly string[] SaveAndName = { "tap backButton", "tap backSaveButton", "wait 1", "type Speedy", "tap enterNameConfirmButton" };

	// Slot 0 of cardata.xml: a field's values, or the car's name.
	static string[] Car(PlayerRun run, string field)
	{
		// First() is slot 0 and throws if cardata.xml has no slots.
		XElement car = XDocument.Parse(run.ReadFile("cardata.xml")).Root.Element("sdcarpart").Elements().First();
		// carName holds one value, while every other field lists one value per part page.
		return field == "carName" ? new[] { car.Element(field).Value } : car.Element(field).Elements().Select(e => e.Value).ToArray();
	}

	[Fact]
	public void BuildPaintSaveAndNameACarThenLeaveWithoutSaving()
	{
		using var run = new PlayerRun();
		run.Run(new[] { "tap btn_create", "tap pageicon#2", "tap icon#2" }.Concat(BuyWithCoins)                       // Wheel 1, 300 coins
			.Concat(new[] { "tap pageicon#1", "tap paintButton", "tap btn#3", "tap buyButton", "tap buyConfirmationConfirmButton",
				"tap thankConfirmButton", "tap paintButton", "tap pageicon#5", "tap icon#2" })                           // colour 2 (6 CP); top item 0 unpaid
			.Concat(SaveAndName).ToArray());
		// Page N fills index N-1: body 0 from page 1, wheel 1 from page 2, and nothing else is
		// fitted (-1).
		Assert.Equal(new[] { "0", "1", "-1", "-1", "-1", "-1", "-1", "-1" }, Car(run, "itemID"));
		Assert.Equal("2", Car(run, "colorIndex")[0]);
		Assert.Equal("Speedy", Car(run, "carName")[0]);
		XElement save = XDocument.Parse(run.ReadFile("savedata.xml")).Root;
		// 1985 - 300 for the wheel = 1685 coins, and 400 - 6 for colour 2 = 394 CP.
		Assert.Equal(new[] { "1685", "394" }, new[] { save.Element("coins").Value, save.Element("carPoint").Value });

		string before = run.ReadFile("cardata.xml");
		// A different wheel is fitted and then dropped by leaving without saving, so cardata.xml
		// must stay byte for byte as it was.
		string o = run.Run("tap btn_create", "tap pageicon#2", "tap icon#1", "tap backButton", "tap backWithoutSaveButton", "show");
		// Only the output after the last show is checked.
		Assert.Contains("scene: Garage", o.Substring(o.LastIndexOf("> show")));
		Assert.Equal(before, run.ReadFile("cardata.xml"));
	}

	// On the front-item page nothing is fitted: the locked item's icon doesn't answer, its background names the level.
	[Fact]
	public void LockedItemSaysTheLevelItNeeds()
	{
		using var run = new PlayerRun();
		string o = run.Run("tap btn_create", "tap pageicon#3", "tap icon#3", "show", "tap background#3", "show");
		string[] shows = PlayerRun.Shows(o);
		Assert.Contains("lockIcon | UI/BottomPanel/itemScrollBar/CarItemButton(Clone)/lockIcon | Locked", shows[0]);
		Assert.DoesNotContain("messageDialog", shows[0]);
		Assert.Equal("Cannot buy this item", PlayerRun.TextOf(o, "messageDialogTitle"));
		Assert.Equal("This item requires\\nlevel 2 to unlock", PlayerRun.TextOf(o, "messageDialogLabel"));
		Assert.DoesNotContain("Exception", o);
	}

	// A bought item tapped again moves to the body's next place; the empty item removes it.
	[Fact]
	public void SecondTapMovesThePartAndTheEmptyItemRemovesIt()
	{
		using var run = new PlayerRun();
		string o = run.Run(new[] { "tap btn_create", "show", "tap pageicon#3", "tap icon#2", "show" }.Concat(BuyWithCoins)
			.Concat(new[] { "tap icon#2" }).Concat(SaveAndName).ToArray());
		string[] shows = PlayerRun.Shows(o);
		// A new car shows 50 power, and fitting the front item changes it.
		Assert.Equal("50", PlayerRun.TextOf(shows[0], "carPower"));
		Assert.NotEqual("50", PlayerRun.TextOf(shows[1], "carPower"));
		// Item 0 in place 1 means the second tap moved it from place 0 to the next one.
		Assert.Equal(new[] { "0", "1" }, new[] { Car(run, "itemID")[2], Car(run, "slotIndex")[2] });

		run.Run("tap btn_create", "tap pageicon#3", "tap icon#1", "tap backButton", "tap backSaveButton");
		Assert.Equal("-1", Car(run, "itemID")[2]);
	}

	// A double tap: full screen (the +CP button off) and a second one back; a drag turns the stage.
	[Fact]
	public void DoubleTapShowsFullScreenAndBackAndADragTurnsTheCar()
	{
		using var run = new InProcess();
		run.Run("load CreateCar");
		Vector3 center = Camera.main.transform.position;
		for (int k = 0; k < 2; k++) {
			// "tap rotateCar 2" is the double tap, and the wait lets the camera reach its place.
			run.Run("tap rotateCar 2", "wait 1");
			// The first double tap moves the camera by (0, -0.5, 2), and the second puts it back.
			Vector3 expected = k == 0 ? center + new Vector3(0f, -0.5f, 2f) : center;
			// Floats are compared within 0.01, not exactly.
			Assert.True((Camera.main.transform.position - expected).magnitude < 0.01f);
			// +CP is off only in full screen.
			Assert.Equal(k == 1, GameObject.Find("addCPButton").GetComponent<GUI3DButton>().isEnabled);
		}
		Program.Command("drag rotateCar 200 0");
		Assert.NotEqual(0f, GameObject.Find("stage").transform.eulerAngles.y);
	}
}
