// Buying in the factory: with coins, with too little CP (the warning, then a CP pack that the store can't
// sell), with too few coins (the no-coin dialog), the free-CP offer; in the process, InGameTransaction's price rules.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	static XElement Save(PlayerRun run) { return XDocument.Parse(run.ReadFile("savedata.xml")).Root; }

	[Fact]
	public void BuyAWheelWithCoins()
	{
		using var run = new PlayerRun();
		string o = run.Run("tap btn_create", "tap pageicon#2", "tap icon#2", "tap buyButton", "show", "tap buyByCoinButton", "show",
			"tap buyConfirmationConfirmButton", "show", "tap thankConfirmButton", "show");
		string[] shows = PlayerRun.Shows(o);
		// Wheel 1 costs 300 coins or 15 CP.
		Assert.Equal(new[] { "300", "15" }, new[] { PlayerRun.TextOf(shows[0], "priceLabelCoin"), PlayerRun.TextOf(shows[0], "priceLabelCP") });
		Assert.Contains("touch: buyByCPButton", shows[0]);
		Assert.Equal(new[] { "1985", "300" }, new[] { PlayerRun.TextOf(shows[1], "buyConfirmationCurrent"), PlayerRun.TextOf(shows[1], "buyConfirmationPrice") });
		Assert.Contains("touch: thankConfirmButton", shows[2]);
		// The price tag of 300 is shown before the purchase and must be gone from the item once it
		// is owned.
		Func<string, bool> tag300 = l => l.StartsWith("text: coinText") && l.TrimEnd().EndsWith("| 300");
		Assert.Contains(shows[0].Split('\n'), l => tag300(l));
		Assert.DoesNotContain(shows[3].Split('\n'), l => tag300(l));
		Assert.DoesNotContain("buyButton", shows[3]);
		XElement save = Save(run);
		// 1985 - 300 = 1685 coins, and CP is untouched at 400.
		Assert.Equal(new[] { "1685", "400" }, new[] { save.Element("coins").Value, save.Element("carPoint").Value });
		// Part 1 (wheels), item 1, is marked bought.
		Assert.Equal("true", save.Element("carPartStatusArray").Elements().ElementAt(1).Element("carItemStatusArray").Elements().ElementAt(1)
			.Element("isPurchased").Value);
	}

	// Front item 2 costs 500 CP only: the warning, Buy CP, a pack; the store answers unpaid once (no time-out later).
	[Fact]
	public void TooLittleCPWarnsAndACPPackCannotBeProcessed()
	{
		using var run = new PlayerRun();
		string o = run.Run("tap btn_create", "tap pageicon#3", "tap icon#4", "tap buyButton", "show", "tap buyWarningCPButton",
			"tap buyCPButton2", "wait 6", "show");
		string[] shows = PlayerRun.Shows(o);
		Assert.Equal("You don't have enough coins!", PlayerRun.TextOf(shows[0], "buyWarningTitle"));
		Assert.Contains("touch: buyWarningCPButton", shows[0]);
		Assert.Equal(new[] { "Cannot Process", "Fail to connect to iTunes Store" },
			new[] { PlayerRun.TextOf(shows[1], "messageDialogTitle"), PlayerRun.TextOf(shows[1], "messageDialogLabel") });
		Assert.DoesNotContain("storeKitTimeOut", o);
		// A failed pack credits no CP.
		Assert.Equal("400", Save(run).Element("carPoint").Value);
	}

	// Wheel 2 costs 2500 coins only: the no-coin dialog, whose "go to lap mode" opens the track menu.
	[Fact]
	public void TooFewCoinsLeadToTheNoCoinDialog()
	{
		using var run = new PlayerRun();
		string o = run.Run("tap btn_create", "tap pageicon#2", "tap icon#3", "tap buyButton", "show", "tap gotoLapModeButton", "show");
		string[] shows = PlayerRun.Shows(o);
		Assert.Contains("touch: gotoMarketingButton", shows[0]);
		Assert.Contains("touch: noCoinOKButton", shows[0]);
		Assert.Contains("scene: FreeModeSelection", shows[1]);
	}

	// -1: not with this currency; the item's price stands in for its colour's; an owned item's colour and sticker are charged.
	[Fact]
	public void PriceRules()
	{
		using var run = new InProcess();
		InGameTransaction t = new InGameTransaction();
		t.setCarItem(CarPartType.Wheel, 2);
		// -1 means the item is not sold for that currency.
		Assert.Equal(new[] { 2500, -1 }, new[] { t.totalCoinPrice(), t.totalCPPrice() });
		Assert.False(t.canBePurchasedWithCP());
		t.setCarItem(CarPartType.FItem, 2);
		Assert.False(t.canBePurchasedWithCoin());
		// Front item 2 is sold only for 500 CP, and a new save holds 400.
		Assert.False(MainClass.sharedInstance.canIssuePurchase(t, CurrencyType.CarPoint));
		t.setCarItem(CarPartType.Body, 1);
		t.setItemColor(2);
		// The body's price of 30 CP stands in for colour 2's.
		Assert.Equal(new[] { -1, 30 }, new[] { t.totalCoinPrice(), t.totalCPPrice() });
		t.setCarItem(CarPartType.Body, 0);
		t.setItemColor(2);
		// On body 0, colour 2 alone is charged: 6 CP, the same as in the factory test.
		Assert.Equal(6, t.totalCPPrice());
		t.setItemTexture(0);
		// The sticker adds another 6: 6 + 6 = 12.
		Assert.Equal(12, t.totalCPPrice());
	}

	// The status service switches the offer wall on: the Garage's Buy CP and the factory's +CP offer "Earn free CP", which
	// can't reach Tapjoy.
	[Fact]
	public void EarnFreeCPCannotReachTapjoy()
	{
		using var run = new PlayerRun();
		string[] shows = PlayerRun.Shows(run.Run("tap btn_buyCP", "show", "tap buyWarningCancelButton", "tap btn_create", "tap addCPButton",
			"tap buyWarningGetFreeCoinButton", "show"));
		Assert.Equal("Earn free CP", PlayerRun.TextOf(shows[0], "buyWarningGetFreeCoinButton"));
		Assert.Equal(new[] { "Cannot Process", "Fail to connect to TapJoy" },
			new[] { PlayerRun.TextOf(shows[1], "messageDialogTitle"), PlayerRun.TextOf(shows[1], "messageDialogLabel") });
		// The late Tapjoy answer arrives after the Garage is gone and must not reach its dialogs.
		Assert.DoesNotContain("Exception", run.Run("load GameInitialization", "wait 1"));   // the answer skips the left Garage's dialogs
	}

	// Tapjoy reports the points owned: the same 5 reported twice before the popup are 5 CP, not 10.
	[Fact]
	public void TapjoyPointsReportedTwiceAreCreditedOnce()
	{
		using var run = new InProcess();
		// This is the private handler Tapjoy's report calls, taken by reflection so the report can
		// be made directly.
		var report = (Action<int>)typeof(TapjoyManager).GetField("tapPointsReceived", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		report(5);
		report(5);
		int before = MainClass.sharedInstance.currentSaveData.carPoint;
		// The credit lands during the wait. Both reports give a total of 5, so only 5 new points
		// are added.
		run.Run("wait 2");
		Assert.Equal(before + 5, MainClass.sharedInstance.currentSaveData.carPoint);
	}
}
