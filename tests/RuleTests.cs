/*
 * Checks the cases the jobs rest on: refusals when gold, diamonds or black fall short, a partial
 * import budget, workshop timing and stock warnings, boosts that end while the game is closed, the
 * hourly ad limit, and a sale whose stock shrinks during the touch.
 */
using System.Globalization;
using System.Linq;
using Xunit;

// The rules, branches and error paths the jobs rest on.
public class RuleTests {
	[Fact]
	public void ShortOfGoldOrDiamondsBuysNothingAndSaysSo () {
		// Each refusal is read after a short wait, then the text is set to '-' so that the next
		// read must be a new message. The upgrade costs 10 × 10 × 1 = 100 with no gold, and 5
		// black is short of a boost's 10, so nothing changes.
		Assert.Equal(new[] { "Not Enough Gold", "Not Enough Gold", "Not Enough Gold", "Not Enough Diamond", "Not Enough Diamond",
			"0", "1", "False", "False", "False", "0", "False", "5" }, Player.Run(
			"Workers.rows[0].Hire", "wait 0.2", "Message.current.text.text", "Message.current.text.text = -",
			"Upgrades.workerUpgradeRows[0].Buy", "wait 0.2", "Message.current.text.text", "Message.current.text.text = -",
			"Workshops.rows[0].Unlock", "wait 0.2", "Message.current.text.text", "Message.current.text.text = -",
			"Workshops.rows[0].Select", "WorkshopUI.Buy", "wait 0.2", "Message.current.text.text", "Message.current.text.text = -",
			"Score.BuyScore", "wait 0.2", "Message.current.text.text",
			"Workers.rows[0].w.count", "Workers.rows[0].w.collectPower", "Workshops.rows[0].w.unlocked",
			"Transporters.UnlockCartPanel", "Transporters.cartUnlocked", "Dock.UnlockDock", "Dock.dockUnlocked",
			"Workshops.rows[0].w.count", "Game.black = 5", "BlackMarket.rows[0].Buy", "Game.priceBuffActive", "Game.black"));
	}

	[Fact]
	public void PartialBudgetImportsEachGoodInProportionThenNothing () {
		// The two goods are set to 100 and 50, and the budget covers only half. Each gets half, 50
		// and 25, the budget reaches 0, and the next 60 s bring nothing.
		Assert.Equal(new[] { "50", "25", "0", "50", "25" }, Player.Run(
			"Game.gold = 12006175", "Dock.UnlockDock", "Dock.BuyShip", "Dock.importRows[0].Unlock", "Dock.importRows[1].Unlock",
			"Dock.importAdjustRows[0].OnTouch", "Dock.importAdjustRows[0].slider.value = 100", "wait 0.02", "Dock.importAdjustRows[0].RemoveTouch",
			"Dock.importAdjustRows[1].OnTouch", "Dock.importAdjustRows[1].slider.value = 50", "wait 0.02", "Dock.importAdjustRows[1].RemoveTouch",
			"Dock.OnTouch", "Dock.slider.value = 1", "Dock.OnValueChange", "Dock.RemoveTouch",
			"wait 60", "Whouse.iRows[0].amountText.text", "Whouse.iRows[1].amountText.text", "Dock.budgetText.text",
			"wait 60", "Whouse.iRows[0].amountText.text", "Whouse.iRows[1].amountText.text"));
	}

	[Fact]
	public void TimedWorkshopProducesEverySpeedSecondsThenWarnsAndCatchesUpWhileAway () {
		string directory = Player.NewDirectory();
		// Workshop 1 makes one unit every 3 s, with none at 2.9 s and one at 3.1 s, using 2 of the
		// 9 grain.
		Assert.Equal(new[] { "0", "1", "7", "False" }, Player.RunIn(directory,
			"Game.gold = 600", "Workshops.rows[0].Unlock", "Workshops.rows[1].Unlock", "Workshops.rows[1].Select",
			"Game.diamond = 1", "WorkshopUI.Buy", "Game.warehouse.Adjust grain 9", "WorkshopUI.OnTouch", "WorkshopUI.slider.value = 1",
			"WorkshopUI.OnSliderChange", "WorkshopUI.RemoveTouch",
			"wait 2.9", "Whouse.mRows[1].amountText.text", "wait 0.2", "Whouse.mRows[1].amountText.text",
			"Workshops.rows[1].w.stock", "Workshops.rows[1].warningImg.activeSelf"));
		Player.Away(directory, 100);
		// While away, three more units use 6 of the 7 grain and leave 1, too little for another,
		// so the warning is on after a frame.
		Assert.Equal(new[] { "4", "1", "True" }, Player.RunIn(directory,
			"Whouse.mRows[1].amountText.text", "Workshops.rows[1].w.stock", "wait 0.1", "Workshops.rows[1].warningImg.activeSelf"));
	}

	[Fact]
	public void BoostsThatEndWhileAwayGatherAtBothSpeedsAndRestoreSpeedsAndPrices () {
		string directory = Player.NewDirectory();
		Player.RunIn(directory, "Game.gold = 10", "Workers.rows[0].Hire", "Game.black = 20", "BlackMarket.rows[0].Buy", "BlackMarket.rows[1].Buy", "quit");
		Player.Away(directory, 700);
		string[] output = Player.RunIn(directory, "Whouse.rows[0].amountText.text", "wait 0.1", "Workers.rows[0].w.speed",
			"Game.priceBuffActive", "BlackMarket.rows[0].buyPanel.activeSelf", "BlackMarket.rows[1].buyPanel.activeSelf");
		// The picker runs at speed 1 through the 600 s boost and then at 2, giving 600 + 100 / 2 =
		// 650 berries.
		Assert.InRange(int.Parse(output[0]), 649, 651);
		Assert.Equal(new[] { "2", "False", "True", "True" }, output.Skip(1));
	}

	[Fact]
	public void AdsComeBackAnHourAfterTheFirst () {
		// Two ads in the hour give 20. 3600 s after the first, a third gives 10 more.
		Assert.Equal(new[] { "20", "30" }, Player.Run(
			"Advert.InitializeAdd", "wait 0.02", "Message.current.Close", "Advert.InitializeAdd", "wait 0.02", "Message.current.Close",
			"Game.black", "wait 3600", "Advert.InitializeAdd", "wait 0.02", "Game.black"));
	}

	[Fact]
	public void SellingStopsAtWhatIsLeftWhenTheStockDropsDuringTheTouch () {
		// The slider asks for 20, but only 5 berries remain at TouchUp, so those 5 sell at 1 for 5
		// gold and the stock ends at 0.
		Assert.Equal(new[] { "5", "0" }, Player.Run(
			"Game.warehouse.Adjust berry 20", "Sell.OpenSellPanel", "Sell.rows[0].TouchDown", "Sell.rows[0].slider.value = 20",
			"Sell.rows[0].OnSlidierChange", "Game.warehouse.Adjust berry -15", "Sell.rows[0].TouchUp", "Game.gold", "Whouse.rows[0].amountText.text"));
	}
}
