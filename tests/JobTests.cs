/*
 * Plays each job of the game end to end in a fresh Player process and checks the printed lines in
 * order. Judging by the expected outputs, a command naming a value prints it, while a method call
 * or an '=' assignment prints nothing, and 'wait s' lets game time pass. Runs that share a
 * directory through RunIn keep saved state between them, and Away backdates the saved log-out
 * time.
 */
using System.Linq;
using Xunit;

// One test a job, through the Player as a player would play it.
public class JobTests {
	[Fact]
	public void NewGameOpensBerryAndMakesWoodAndTheFirstWorkshopUnlockable () {
		// A new game shows only berries, offers the wood and first-workshop unlocks, and starts
		// with 0 gold.
		Assert.Equal(new[] { "True", "False", "True", "True", "0" }, Player.Run(
			"R.rows[0].rect.gameObject.activeSelf", "R.rows[1].rect.gameObject.activeSelf",
			"R.rows[1].unlockRect.gameObject.activeSelf", "Workshops.rows[0].unlockPanel.activeSelf", "Game.current.goldText.text"));
	}

	[Fact]
	public void TapGathersTapPowerAndFloatsATextThatGoes () {
		// Two clicks give 2 berries, so a tap gathers one unit. The floating texts are still there
		// at 0.4 s and gone by 0.8 s.
		Assert.Equal(new[] { "2", "2", "0" }, Player.Run(
			"R.rows[0].Click", "R.rows[0].Click", "Whouse.rows[0].amountText.text",
			"wait 0.4", "R.current.floatingContent.childCount", "wait 0.4", "R.current.floatingContent.childCount"));
	}

	[Fact]
	public void UnlockingWoodCostsGoldAndRevealsItsRows () {
		// The first Unlock fails for lack of gold. With 600 gold it leaves 100, so wood costs 500,
		// and it shows wood's row in every panel plus the next unlock.
		Assert.Equal(new[] { "Not Enough Gold", "False", "100", "True", "True", "True", "True", "True", "True" }, Player.Run(
			"R.rows[1].Unlock", "wait 0.2", "Message.current.text.text", "R.rows[1].rect.gameObject.activeSelf",
			"Game.gold = 600", "R.rows[1].Unlock", "Game.gold", "R.rows[1].rect.gameObject.activeSelf",
			"Whouse.rows[1].go.activeSelf", "Workers.rows[1].go.activeSelf", "Transporters.rawSellAllowRows[1].go.activeSelf",
			"Upgrades.workerUpgradeRows[1].go.activeSelf", "R.rows[2].unlockRect.gameObject.activeSelf"));
	}

	[Fact]
	public void HiredWorkersGatherEverySpeedSeconds () {
		// A picker costs 10, so at x1 each Hire buys one, and two hires leave 5 of the 25 gold.
		// Two pickers gather 2 every 2 s. Four taps reach max, where 30,000,000,000 / 10 =
		// 3,000,000,000 are hired uncapped. The next payout adds 3,000,000,002 to 4, shown as
		// 3.0B.
		Assert.Equal(new[] { "Picker - 2", "5", "2", "4", "3000000002", "0", "3.0B" }, Player.Run(
			"Game.gold = 25", "Workers.rows[0].Hire", "Workers.rows[0].Hire", "Workers.rows[0].nameText.text", "Game.gold",
			"wait 2.1", "Whouse.rows[0].amountText.text", "wait 2", "Whouse.rows[0].amountText.text",
			"Game.gold = 30000000000", "Game.OnTapBuyMulti", "Game.OnTapBuyMulti", "Game.OnTapBuyMulti", "Game.OnTapBuyMulti",
			"Workers.rows[0].Hire", "Workers.rows[0].w.count", "Game.gold", "wait 2.1", "Whouse.rows[0].amountText.text"));
	}

	[Fact]
	public void UpgradedWorkerGathersOneMore () {
		// The hire leaves 100 gold. The upgrade costs 10 × 10 × collectPower 1 = 100, leaving 0,
		// and the next one costs 10 × 10 × 2 = 200. One picker now gathers 2.
		Assert.Equal(new[] { "0", "Picker Collects 2 Units", "200", "2" }, Player.Run(
			"Game.gold = 110", "Workers.rows[0].Hire", "Upgrades.workerUpgradeRows[0].Buy", "Game.gold",
			"Upgrades.workerUpgradeRows[0].infoText.text", "Upgrades.workerUpgradeRows[0].costText.text",
			"wait 2.1", "Whouse.rows[0].amountText.text"));
	}

	[Fact]
	public void WarehouseAndSellRowsShowEveryStockAsItChanges () {
		// Wood is 5 − 2 = 3. Plank is made good 0 and honey is import 0, and the Sell rows show
		// the same amounts as the warehouse.
		Assert.Equal(new[] { "3", "4", "7", "3", "4" }, Player.Run(
			"Game.warehouse.Adjust wood 5", "Game.warehouse.Adjust wood -2", "Game.warehouse.Adjust plank 4", "Game.warehouse.Adjust honey 7",
			"Whouse.rows[1].amountText.text", "Whouse.mRows[0].amountText.text", "Whouse.iRows[0].amountText.text",
			"Sell.rows[1]._amountText.text", "Sell.mRows[0]._amountText.text"));
	}

	[Fact]
	public void SellingBySliderPaysTheRowsPrice () {
		// Unlocking wood spends the 500. Selling 5 at price 3 gives 15 gold and leaves 20 − 5 = 15
		// wood, so both readings of 15 agree. The gold text is read after a short wait.
		Assert.Equal(new[] { "3", "15", "15", "15", "15" }, Player.Run(
			"Game.gold = 500", "R.rows[1].Unlock", "Game.warehouse.Adjust wood 20",
			"Sell.OpenSellPanel", "Sell.rows[1].priceText.text", "Sell.rows[1].TouchDown", "Sell.rows[1].slider.value = 5",
			"Sell.rows[1].OnSlidierChange", "Sell.rows[1]._amountText.text", "Sell.rows[1].TouchUp",
			"Game.gold", "Whouse.rows[1].amountText.text", "wait 0.1", "Game.current.goldText.text"));
	}

	[Fact]
	public void WorkshopIsUnlockedStaffedLoadedAndProducesUntilOutOfStock () {
		// Unlocking takes all 100 gold and reveals plank's rows. One diamond buys the first
		// workshop worker, and the next costs 2. Loading half of 6 wood puts 3 in stock and leaves
		// 3 in the warehouse. By 1.1 s two planks are made and by 2.6 s three, and the empty stock
		// turns on the warning. A second Select closes the panel, and the last Buy checks a cost
		// beyond 3,000,000,000.
		Assert.Equal(new[] { "0", "True", "True", "True", "True", "True", "0", "2", "3", "3", "2", "1", "False", "3", "True", "False", "3.3B" }, Player.Run(
			"Game.gold = 100", "Workshops.rows[0].Unlock", "Game.gold", "Workshops.rows[0].go.activeSelf",
			"Whouse.mRows[0].gameObject.activeSelf", "Transporters.mSellAllowRows[0].go.activeSelf", "Workshops.rows[1].unlockPanel.activeSelf",
			"Workshops.rows[0].Select", "WorkshopUI.topPanel.activeSelf",
			"Game.diamond = 1", "WorkshopUI.Buy", "Game.diamond", "WorkshopUI.costText.text",
			"Game.warehouse.Adjust wood 6", "WorkshopUI.OnTouch", "WorkshopUI.slider.value = 0.5", "WorkshopUI.OnSliderChange",
			"WorkshopUI.RemoveTouch", "WorkshopUI.OnTouch", "WorkshopUI.RemoveTouch", "WorkshopUI.stockText.text", "Whouse.rows[1].amountText.text",
			"wait 1.1", "Whouse.mRows[0].amountText.text", "Workshops.rows[0].w.stock", "Workshops.rows[0].warningImg.activeSelf",
			"wait 1.5", "Whouse.mRows[0].amountText.text", "Workshops.rows[0].warningImg.activeSelf",
			"Workshops.rows[0].Select", "WorkshopUI.topPanel.activeSelf", "Workshops.rows[0].Select",
			"Workshops.rows[0].w.cost = 3000000000", "Game.diamond = 3000000000", "WorkshopUI.Buy", "WorkshopUI.costText.text"));
	}

	[Fact]
	public void CartsSellTheAllowedGoodsByThemselves () {
		// Unlocking carts and hiring one cart spend exactly 20,100. With berries allowed, in 5.1 s
		// carts sell 10 of the 25 berries at price 1 for 10 gold.
		Assert.Equal(new[] { "True", "True", "Cart - 1", "0", "10", "15" }, Player.Run(
			"Transporters.OpenCartPanel", "Transporters.lockPanel.activeSelf",
			"Game.gold = 20100", "Transporters.UnlockCartPanel", "Transporters.mainPanel.activeSelf",
			"Transporters.rows[0].Hire", "Transporters.rows[0].nameText.text", "Game.gold",
			"Transporters.rawSellAllowRows[0].toggle.isOn = true", "Transporters.rawSellAllowRows[0].OnToggle",
			"Game.warehouse.Adjust berry 25", "wait 5.1", "Game.gold", "Whouse.rows[0].amountText.text"));
	}

	[Fact]
	public void DockImportsEachImportTimeFromTheBudget () {
		// After one ship, the next costs 2.5M. Setting the slider to 100 honey costs 200 to
		// import, and the budget reads 200. After 60 s the 100 honey arrive and the budget is 0.
		Assert.Equal(new[] { "True", "True", "1", "2.5M", "True", "True", "200", "200", "100", "0" }, Player.Run(
			"Dock.OpenDock", "Dock.unlockPanel.activeSelf", "Game.gold = 12001200", "Dock.UnlockDock", "Dock.mainPanel.activeSelf",
			"Dock.BuyShip", "Dock.shipCountText.text", "Dock.shipCostText.text",
			"Dock.importRows[0].Unlock", "Whouse.iRows[0].go.activeSelf", "Dock.importRows[1].unlockPanel.activeSelf",
			"Dock.AdjustImport", "Dock.importAdjustRows[0].OnTouch", "Dock.importAdjustRows[0].slider.value = 100", "wait 0.1",
			"Dock.importAdjustRows[0].RemoveTouch", "Dock.importCostText.text",
			"Dock.OnTouch", "Dock.slider.value = 1", "Dock.OnValueChange", "Dock.RemoveTouch",
			"Game.gold = 1000", "Dock.OnTouch", "Dock.RemoveTouch", "Dock.budgetText.text", "wait 60", "Whouse.iRows[0].amountText.text", "Dock.budgetText.text"));
	}

	[Fact]
	public void BlackMarketBoostsLastTheirTimeAndEmeraldsCostGold () {
		// Each boost costs 10 black. While the boosts run, berries sell for 2 instead of 1 and the
		// picker's speed is 1 instead of 2. After 600.1 s both are back and the buy panel returns.
		// At x10, 2,500,000 gold buys 2 diamonds for 2,000,000.
		Assert.Equal(new[] { "True", "False", "0", "2", "1", "False", "1", "2", "True", "2", "500000" }, Player.Run(
			"BlackMarket.OpenBlackMarket", "BlackMarket.blackMarketPanel.activeSelf", "BlackMarket.CloseBlackMarket", "BlackMarket.blackMarketPanel.activeSelf",
			"Game.black = 20", "BlackMarket.rows[0].Buy", "BlackMarket.rows[1].Buy", "Game.black",
			"Game.warehouse.Adjust berry 1", "Sell.OpenSellPanel", "Sell.rows[0].priceText.text", "Workers.rows[0].w.speed",
			"wait 600.1", "Game.priceBuffActive", "Sell.rows[0].priceText.text", "Workers.rows[0].w.speed", "BlackMarket.rows[0].buyPanel.activeSelf",
			"Game.gold = 2500000", "Game.OnTapBuyMulti", "BlackMarket.BuyEmerald", "Game.diamond", "Game.gold"));
	}

	[Fact]
	public void AdsGiveBlackDiamondsTwiceAnHourAndTheRandomBonusGivesSomething () {
		// The stub's ad finishes on the next frame, so a 0.02 s wait is enough. Two ads give 10
		// black each, and a third within the hour fails with a message.
		string[] output = Player.Run(
			"Advert.InitializeAdd", "BlackMarket.loadingPanel.activeSelf", "wait 0.02", "Game.black", "Message.current.heading.text",
			"Message.current.Close", "Advert.InitializeAdd", "wait 0.02", "Game.black", "Message.current.Close",
			"Advert.InitializeAdd", "wait 10.1", "Game.black", "Message.current.text.text",
			"Advert.RandomBonus", "wait 0.02", "Message.current.heading.text", "Game.gold", "Game.diamond");
		Assert.Equal(new[] { "True", "10", "You Have Gained", "20", "20", "Advertisement Couldn't Loaded", "You Have Gained" }, output.Take(7));
		// The first bonus gives either 5000 gold or diamonds, not both.
		Assert.True(output[7] == "5000" ^ output[8] != "0");
		// With 2 units a second, below the prices of wood and honey, each kind of bonus still gives something.
		string[] bonuses = Player.Run(new[] { "Workers.rows[0].w.count = 4", "Game.gold = 10001500", "R.rows[1].Unlock", "Dock.UnlockDock",
			"Dock.importRows[0].Unlock" }.Concat(Enumerable.Repeat(new[] { "Advert.RandomBonus", "wait 0.02", "Message.current.amount.text",
			"Message.current.Close" }, 12).SelectMany(bonus => bonus)).ToArray());
		// Four pickers × collectPower 1 every 2 s make those 2 units a second. All 12 amounts must
		// parse above zero.
		Assert.Equal(12, bonuses.Count(amount => long.Parse(amount) > 0));
	}

	[Fact]
	public void ScoreAndDiamondsAreBoughtBehindConfirm () {
		// At x50, the 20,000,000 diamonds pay for only 20 points at 1,000,000 each. No changes
		// nothing, while Yes spends them all and sets the prize sprite. Then 3,000,000 gold buys 3
		// diamonds. At max, 3,000,000,000 diamonds buy 3000 points, giving 3020 in all.
		Assert.Equal(new[] { "True", "Do you Want To Add 20 Score Points This Will Cost You 20.0M Diamonds ?", "False", "0",
			"20", "0", "Sprites/Prizes/2", "3", "0", "0", "3020" }, Player.Run(
			"Game.diamond = 20000000", "Game.OnTapBuyMulti", "Game.OnTapBuyMulti", "Score.BuyScore", "Confirm.panel.activeSelf", "Confirm.text.text",
			"Confirm.OnClickNo", "Confirm.panel.activeSelf", "Score.score",
			"Score.BuyScore", "Confirm.OnClickYes", "Score.scoreText.text", "Game.diamond", "Score.scoreImg.sprite.name",
			"Game.gold = 3000000", "Score.BuyDiamod", "Confirm.OnClickYes", "Game.diamond", "Game.gold",
			"Game.OnTapBuyMulti", "Game.OnTapBuyMulti", "Game.diamond = 3000000000", "Score.BuyScore", "Confirm.OnClickYes", "Game.diamond", "Score.score"));
	}

	[Fact]
	public void BuyMultiplierCyclesAndMaxBuysAllThatGoldPays () {
		// Taps cycle x1, x10, x50, x100, max and back to x1. At max, 1000 gold hires 1000 / 10 =
		// 100 pickers.
		Assert.Equal(new[] { "x10", "x50", "x100", "max", "100", "x1" }, Player.Run(
			"Game.OnTapBuyMulti", "Game.current.buyMultiText.text", "Game.OnTapBuyMulti", "Game.current.buyMultiText.text",
			"Game.OnTapBuyMulti", "Game.current.buyMultiText.text", "Game.OnTapBuyMulti", "Game.current.buyMultiText.text",
			"Game.gold = 1000", "Workers.rows[0].Hire", "Workers.rows[0].w.count", "Game.OnTapBuyMulti", "Game.current.buyMultiText.text"));
	}

	[Fact]
	public void QuitAndStartAgainBringsEverythingBack () {
		string directory = Player.NewDirectory();
		Player.RunIn(directory, "Game.gold = 20900", "R.rows[1].Unlock", "Workshops.rows[0].Unlock", "Transporters.UnlockCartPanel",
			"Workers.rows[1].Hire", "Upgrades.workerUpgradeRows[1].Buy",
			"Transporters.rawSellAllowRows[1].toggle.isOn = true", "Transporters.rawSellAllowRows[1].OnToggle",
			"Game.diamond = 1000007", "Score.BuyScore", "Confirm.OnClickYes", "Game.black = 3", "R.rows[0].Click", "quit");
		// The 7 read from foodText is the 1,000,007 diamonds less the 1,000,000 that one score
		// point cost. The lumberjack's count and collectPower 2 come back through Worker.Load.
		Assert.Equal(new[] { "80", "7", "3", "1", "1", "True", "True", "Lumberjack - 1", "Lumberjack Collects 2 Units",
			"True", "True", "True", "True", "True" }, Player.RunIn(directory,
			"Game.current.goldText.text", "Game.current.foodText.text", "Game.current.blackText.text", "Score.scoreText.text",
			"Whouse.rows[0].amountText.text", "R.rows[1].rect.gameObject.activeSelf", "R.rows[2].unlockRect.gameObject.activeSelf",
			"Workers.rows[1].nameText.text", "Upgrades.workerUpgradeRows[1].infoText.text",
			"Workshops.rows[0].go.activeSelf", "Whouse.mRows[0].gameObject.activeSelf", "Workshops.rows[1].unlockPanel.activeSelf",
			"Transporters.cartUnlocked", "Transporters.rawSellAllowRows[1].toggle.isOn"));
	}

	[Fact]
	public void WhileAwayWorkersWorkshopsCartsImportsAndBoostsCatchUp () {
		string directory = Player.NewDirectory();
		Player.RunIn(directory, "Game.gold = 12022100", "R.rows[1].Unlock", "Workshops.rows[0].Unlock", "Workshops.rows[0].Select",
			"Game.diamond = 1", "WorkshopUI.Buy", "Game.warehouse.Adjust wood 10", "WorkshopUI.OnTouch", "WorkshopUI.slider.value = 1",
			"WorkshopUI.OnSliderChange", "WorkshopUI.RemoveTouch", "Workers.rows[0].Hire",
			"Transporters.UnlockCartPanel", "Transporters.rows[0].Hire",
			"Transporters.mSellAllowRows[0].toggle.isOn = true", "Transporters.mSellAllowRows[0].OnToggle",
			"Game.black = 10", "BlackMarket.rows[0].Buy",
			"Dock.UnlockDock", "Dock.BuyShip", "Dock.importRows[0].Unlock", "Dock.importAdjustRows[0].OnTouch",
			"Dock.importAdjustRows[0].slider.value = 100", "wait 0.1", "Dock.importAdjustRows[0].RemoveTouch",
			"Dock.OnTouch", "Dock.slider.value = 1", "Dock.OnValueChange", "Dock.RemoveTouch", "Game.gold");
		// Backdating the log-out time by 100 s makes the next start catch up on that time.
		Player.Away(directory, 100);
		string[] output = Player.RunIn(directory, "Whouse.rows[0].amountText.text", "Workshops.rows[0].w.stock",
			"Whouse.mRows[0].amountText.text", "Game.gold", "Whouse.iRows[0].amountText.text", "BlackMarket.rows[0].b.timeLeft");
		// The time away is a second or two more than 100 s: the saved time is whole seconds, and starting takes a moment.
		Assert.InRange(int.Parse(output[0]), 50, 51);
		// One picker paying every 2 s makes about 50 berries. Workshop stock and planks read 0,
		// gold 40, and the imported honey 100.
		Assert.Equal(new[] { "0", "0", "40", "100" }, output.Skip(1).Take(4));
		// The boost's time left must have fallen by about the time away.
		Assert.InRange(float.Parse(output[5], System.Globalization.CultureInfo.InvariantCulture), 496, 500);
	}

	[Fact]
	public void MessagesShowFadeAndCloseAndAGainBlocksTheNext () {
		// A message shows at once, is fading at 1.3 s and is hidden by 1.7 s. While an image
		// message is open a new text is held back, so the text still reads hello. Close hides both
		// panels.
		string[] output = Player.Run(
			"Message.Send hello", "wait 0.2", "Message.current.text.text", "Message.current.messagePanel.gameObject.activeSelf",
			"wait 1.1", "Message.current.messagePanel.color.a", "wait 0.4", "Message.current.messagePanel.gameObject.activeSelf",
			"Message.SendImg Gained 5 Game.goldSprite", "Message.current.imagePanel.activeSelf", "Message.current.amount.text",
			"Message.current.image.sprite.name", "Message.Send blocked", "wait 0.2", "Message.current.text.text",
			"Message.current.Close", "Message.current.imagePanel.activeSelf", "Message.current.messagePanel.gameObject.activeSelf");
		Assert.Equal(new[] { "hello", "True" }, output.Take(2));
		Assert.InRange(float.Parse(output[2], System.Globalization.CultureInfo.InvariantCulture), 0.01f, 0.99f);
		Assert.Equal(new[] { "False", "True", "5", "Sprites/gold2", "hello", "False", "False" }, output.Skip(3));
	}

	[Fact]
	public void ColourRowsColourTheBackground () {
		// The 0.1 s wait lets Menu's coroutine make its rows a frame apart. The colour values come
		// from the scene's availableColors.
		Assert.Equal(new[] { "0.8", "0.9" }, Player.Run(
			"wait 0.1", "Menu.rows[1].img.color.g", "Menu.rows[2].SetColor", "Menu.current.background.color.b"));
	}

	[Fact]
	public void RateTheGameOpensTheStoreAddress () {
		// The stub's Application.OpenURL prints the address, so it comes back as an output line.
		Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.example.trade" }, Player.Run("Game.OpenGooglePlay"));
	}

	[Fact]
	public void NumberAndTimeTextsAndRandomNames () {
		Assert.Equal(new[] { "999", "1,500", "15.0K", "1.2M" }, new long[] { 999, 1500, 15000, 1234567 }.Select(Game.FancyNumbers));
		// 3725 s is 1 h 2 min 5 s.
		Assert.Equal(new[] { "01:02:05", "00:02:05", "00:00:05" }, new float[] { 3725, 125, 5 }.Select(Game.FloatToTime));
		// 123.456 gives 123.4, so SimpleFloat cuts to one decimal rather than rounding.
		Assert.Equal(new[] { "123.4", "3.1" }, new float[] { 123.456f, 3.14159f }.Select(Game.SimpleFloat));
		Assert.Matches("^[a-z]{4,6}$", NameGen.RandomName());
	}

	[Fact]
	public void ViewHelpersScaleTextLayTheGridFlashAndWait () {
		// Flash hides the panel and shows it again within 0.2 s. The call queued by WaitForMS 1
		// has not run at 0.9 s but has run by 1.1 s, raising buyMulti from 1 to 10.
		Assert.Equal(new[] { "40", "50", "25", "False", "True", "1", "10" }, Player.Run(
			"Game.current.goldText.fontSize", "Workshops.lg.grid.cellSize.x", "Workshops.lg.grid.cellSize.y",
			"Game.Flash Confirm.panel", "Confirm.panel.activeSelf", "wait 0.2", "Confirm.panel.activeSelf",
			"Game.WaitForMS 1 Game.OnTapBuyMulti", "wait 0.9", "Game.buyMulti", "wait 0.2", "Game.buyMulti"));
	}
}
