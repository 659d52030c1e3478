/*
 * Exercises the garage side of the game through its scene wrappers: choosing a game mode, the
 * first visit's free car, attendance and level-up rewards, browsing cars and models, buying or
 * rebuilding a car, and grade and stat upgrades. Every test starts from World.Fresh, seeds the
 * save in PlayerPrefs, boots through the title, then loads the scene under test with
 * GarageScene.Load or LoadMode. It drives the UI with World.Click, steps frames or waits with
 * World.Until, and asserts on AppGlobal.self, PlayerPrefs and Application.loadedLevelName. The
 * prices, caps and rewards asserted here agree from one test to the next.
 */
using System;
using UnityEngine;
using Xunit;

public class GarageTests
{
	/// <summary>
	/// Read through AppGlobal.self on every access, so each test sees the instance its own boot
	/// made.
	/// </summary>
	static AppGlobal App { get { return AppGlobal.self; } }

	// A fresh player whose save holds these preferences (e.g. "Car0purchased", 1), booted through the title.
	static void Boot(params (string key, int value)[] prefs)
	{
		World.Fresh();
		// The preferences are written after the wipe and before the boot, so they are in place as
		// the saved state when the title boots.
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		World.Boot();
	}

	[Fact]
	public void J8_ModeSelectSavesTheModeAndOpensTheGarage()
	{
		// GameMode 2 makes the menu open with mode 2 already marked, and car 0 at grade 1 is the
		// upgraded car that the next test shows mode 1 needs.
		Boot(("GameMode", 2), ("Car0grade", 1));
		var m = GarageScene.LoadMode();
		World.Frames(1);
		// Once a frame has run, exactly one of the tips is active.
		Assert.Single(m.tips, t => t.activeSelf);
		Assert.True(m.selects[2].activeSelf);
		// Choosing mode 0 moves the mark from mode 2 to mode 0 and brings its description to full
		// alpha before anything is saved.
		World.Click(m.buttons[0]);
		Assert.True(m.selects[0].activeSelf);
		Assert.False(m.selects[2].activeSelf);
		Assert.Equal(1f, m.descs[0].alpha);
		// OK is what writes GameMode; mode 0 leads to scene_chago, while the next test's mode 1
		// leads to scene_dalligo_maximum.
		World.Click(m.ok);
		World.Frames(2);
		Assert.Equal(0, PlayerPrefs.GetInt("GameMode"));
		Assert.Equal("scene_chago", Application.loadedLevelName);
	}

	[Fact]
	public void MaximumAndBattleNeedAnUpgradedCarAndBattleGooglePlay()
	{
		// With no preferences no car is above grade 0, so mode 1 only shows the alert and keeps
		// its mark hidden.
		Boot();
		var m = GarageScene.LoadMode();
		World.Frames(1);
		World.Click(m.buttons[1]);
		Assert.Equal(1f, m.alert.alpha);
		Assert.False(m.selects[1].activeSelf);
		// With Google Play disconnected the battle button shows its own alert, and gameMode stays
		// 0 after both refusals.
		GooglePlayConnection.instance.disconnect();
		World.Click(m.buttons[2]);
		Assert.Equal(1f, m.googleAlert.alpha);
		Assert.Equal(0, App.gameMode);

		// Raising car 3, not the current car 0, is enough to unlock mode 1, which then sets
		// gameMode at once, before OK.
		App.myCar[3].grade = 1;
		World.Click(m.buttons[1]);
		Assert.Equal(1, App.gameMode);
		Assert.True(m.selects[1].activeSelf);
		World.Click(m.ok);
		// Waits on the scene change instead of a fixed number of frames.
		World.Until(() => Application.loadedLevelName == "scene_dalligo_maximum");
		Assert.Equal(1, PlayerPrefs.GetInt("GameMode"));
	}

	[Fact]
	public void J9_FirstVisitGivesTheChosenCarFree()
	{
		// 300 coins and no purchased car: the first-visit picker comes up and attendance does not.
		Boot(("coin", 300));
		var g = GarageScene.Load();
		g.Popups();
		World.Frames(2);
		Assert.True(g.firstSelect.activeSelf);
		Assert.False(g.attendance.activeSelf);
		// OnSelect sent straight to the third car in the picker only sets the temporary choice.
		g.firstCars[2].SendMessage("OnSelect");
		Assert.Equal(2, App.myCarTempID);
		// The build button grants car 2 without taking coins, makes it the current car, and
		// disables itself so a second tap cannot grant again.
		World.Click(g.firstMandlgo);
		Assert.True(App.IsPurchasedCar(2));
		Assert.Equal(2, App.myCarID);
		Assert.Equal(300, App.MyCoin);
		Assert.False(g.firstMandlgo.GetComponent<UIButton>().isEnabled);
		World.Until(() => Application.loadedLevelName == "scene_mandlgo");
	}

	[Fact]
	public void J9_ReturningPlayerGetsAttendanceAndLevelupRewards()
	{
		// Owning car 0 skips the first-visit picker; a visit yesterday with a count of 1 makes
		// today the second day of the streak.
		Boot(("Car0purchased", 1));
		App.AttendanceTime = DateTime.Now.AddDays(-1);
		App.AttendanceCount = 1;
		// A total score of 600000 run through CalcDalligoResult gives car 0 the exp for a
		// level-up; coins are read after it, so the sum below counts only the garage's rewards.
		App.resultTotalScore = 600000;
		App.CalcDalligoResult(RunMainLogic.RUSH_MODE.PITIN, 1);
		int coins = App.MyCoin;
		var g = GarageScene.Load();
		g.Popups();
		World.Until(() => g.levelup.activeSelf);
		// The level-up popup comes before attendance and shows 1000 coins for reaching level 3.
		Assert.Equal("1000", g.levelupReward.text);
		Assert.Equal("3", g.levelupLevel.text);
		World.Click(g.levelupOk);
		Assert.False(g.levelup.activeSelf);
		World.Until(() => g.attendanceOk.activeSelf);
		// The count moves from 1 to 2 and the second check mark is the last one lit.
		Assert.Equal(2, App.AttendanceCount);
		Assert.True(g.checks[1].activeSelf && !g.checks[2].activeSelf);
		// 1000 from the level-up plus 200, the second day's attendance pay.
		Assert.Equal(coins + 1000 + 200, App.MyCoin);
		World.Click(g.attendance);
		Assert.False(g.attendance.activeSelf);
	}

	// The streak goes on from yesterday (5 gems and 1000 coins on the fifth day), starts again after a
	// longer gap, even across the new year, and pays nothing twice a day.
	[Theory]
	[InlineData(1, 4, 0, 1000, 5)]
	[InlineData(365, 2, 1, 100, 0)]
	[InlineData(0, 3, 3, 0, 0)]
	public void AttendanceCountsTheDaysSinceTheLastVisit(int daysAgo, int count, int newCount, int coins, int gems)
	{
		// Fifty coins make the expected balance 50 plus the day's pay.
		Boot(("Car0purchased", 1), ("coin", 50));
		App.AttendanceTime = DateTime.Now.AddDays(-daysAgo);
		App.AttendanceCount = count;
		var g = GarageScene.Load();
		g.Popups();
		// 240 frames let the popups play out, as there is no single object to wait for here.
		World.Frames(240);
		// Rows traced: yesterday with four days done is the fifth day, paying 1000 coins and 5
		// gems and setting the count back to 0; a 365-day gap restarts at 1 with 100 coins; a
		// visit today already leaves the count at 3 and pays nothing.
		Assert.Equal(newCount, App.AttendanceCount);
		Assert.Equal(50 + coins, App.MyCoin);
		Assert.Equal(gems, App.MyGem);
	}

	[Fact]
	public void ExpRaisesTheLevelUpToTheGradesMaximum()
	{
		// Level caps by grade: 5 for grade 0, 7 for grade 1 (the upgrade panel's "Max Lv.7") and 9
		// for grade 2, so 99999 exp gives car 1 level 5 and car 2 level 9, while 2100 exp leaves
		// car 0 at level 4 with 70 over.
		Boot(("Car0expTotal", 2100), ("Car1expTotal", 99999), ("Car2grade", 2), ("Car2expTotal", 99999));
		Assert.Equal(4, App.myCar[0].level);
		Assert.Equal(70, App.myCar[0].exp);
		Assert.Equal(5, App.myCar[1].level);
		Assert.Equal(9, App.myCar[2].level);
	}

	// An owned car is previewed in its own colours, with the toon shader; a car not owned is grey.
	[Fact]
	public void AnOwnedCarIsPreviewedWithTheToonShader()
	{
		Boot(("Car0purchased", 1));
		var g = GarageScene.Load();
		g.Browse(true);
		World.Frames(2);
		// The previewed car's part named Body carries the toon shader, and the model's animation
		// plays under carRoot.
		Assert.Equal("Lantarel/Toon/Auto", GameObject.Find("Body").GetComponent<Renderer>().material.shader.name);
		Assert.True(g.carRoot.transform.Find("objectCar").GetComponent<Animation>().isPlaying);
	}

	[Fact]
	public void J10_BrowsingRedrawsTheGarageForTheViewedCar()
	{
		// Only BestScore is saved, so no car is owned and car 0 is shown locked with its price.
		Boot(("BestScore", 12345));
		var g = GarageScene.Load();
		g.Browse(true);
		World.Frames(2);
		// The collection button hides itself and title0 at once; the collection is drawn two
		// frames later.
		World.Click(g.collectionButton);
		Assert.False(g.collectionButton.activeSelf || g.title0.activeSelf);
		World.Frames(2);
		// At car 0 there is no car to the left, so the left slot is hidden and the right one shows
		// car 1.
		Assert.False(g.slots[0].gameObject.activeSelf);
		Assert.Equal("chago_car1", g.slots[2].spriteName);
		Assert.True(g.names[0].activeSelf && g.locks[0].activeSelf);
		// Car 0 costs 1000 and car 1 costs 2000, the same 2000 that the buying test takes from
		// 2500 coins.
		Assert.Equal("1000", g.priceLabel.text);
		Assert.Equal(12345.ToString("N0"), g.best.text);
		// Grade 0's bar reads 0.2 and car 0's first stat 20 of 60; car 1 reads 22 of 60 below.
		Assert.Equal(0.2f, g.grade.value, 3);
		Assert.Equal(20f / 60f, g.stats[0].value, 3);

		// The right arrow views car 1: the slot row shifts so the centre shows car 1 and the left
		// car 0, and the preview turns grey because car 1 is not owned.
		World.Click(g.slotRight);
		World.Frames(10);
		Assert.Equal(1, App.myCarTempID);
		Assert.Equal("chago_car1", g.slots[1].spriteName);
		Assert.Equal("chago_car0", g.slots[0].spriteName);
		Assert.True(g.names[1].activeSelf && !g.names[0].activeSelf);
		Assert.Equal("2000", g.priceLabel.text);
		Assert.Equal("1", g.level.text);
		Assert.Equal(22f / 60f, g.stats[0].value, 3);
		Assert.NotNull(g.carRoot.transform.Find("objectCar"));
		Assert.Equal("Dallatra/Gray", GameObject.Find("Body").GetComponent<Renderer>().material.shader.name);

		// Viewing model 1 shows its icon ("chago_car11" for car 1, model 1), puts the upgrade
		// button in place of the build button and enables the left model arrow.
		World.Click(g.modelRight);
		World.Frames(2);
		Assert.Equal(1, App.SelectModel);
		Assert.Equal("chago_car11", g.icons[1].spriteName);
		Assert.True(g.upgrade.activeSelf && !g.mandlgo.activeSelf);
		Assert.True(g.modelLeft.GetComponent<UIButton>().isEnabled);
	}

	// The arrows stop at the first and last car and model; a car at the last grade has no upgrade.
	[Fact]
	public void BrowsingAndUpgradesStopAtTheEnds()
	{
		// Car 0 owned at grade 4, with coins and gems to spare, so only the ends can stop the
		// arrows and upgrades.
		Boot(("Car0purchased", 1), ("Car0grade", 4), ("coin", 99999), ("gem", 999));
		var g = GarageScene.Load();
		g.OpenCollection();
		var collection = g.mandlgo.transform.parent;
		// An owned car shows its tip in place of a price.
		Assert.True(collection.Find("TipLabel").gameObject.activeSelf && !collection.Find("CarPrice").gameObject.activeSelf);
		World.Click(g.slotLeft);
		Assert.Equal(0, App.myCarTempID);
		// Five presses from model 0 stop at model 4 and disable the right arrow; at grade 4
		// neither coins nor gems can upgrade.
		for (int i = 0; i < 5; ++i) { World.Click(g.modelRight); World.Frames(1); }
		Assert.Equal(4, App.SelectModel);
		Assert.False(g.modelRight.GetComponent<UIButton>().isEnabled);
		Assert.False(g.upgrade.activeSelf);
		Assert.False(App.CanUpgradeCarByCoin(0) || App.CanUpgradeCarByGem(0));
		for (int i = 0; i < 5; ++i) { World.Click(g.modelLeft); World.Frames(1); }
		Assert.Equal(0, App.SelectModel);
		Assert.False(g.modelLeft.GetComponent<UIButton>().isEnabled);
		// Six presses from car 0 stop at car 5, the last car, where the right slot is hidden.
		for (int i = 0; i < 6; ++i) World.Click(g.slotRight);
		Assert.Equal(5, App.myCarTempID);
		Assert.False(g.slots[2].gameObject.activeSelf);
	}

	// The row starts at the viewed car; the item a drag brings to the centre selects its car, the others
	// shrink and fade with their distance.
	[Fact]
	public void TheCarouselSelectsTheCarAtTheCentre()
	{
		// LastCar 2 makes the row open on car 2.
		Boot(("LastCar", 2));
		var g = GarageScene.Load();
		g.Carousel();
		World.Frames(2);
		// -384 centres car 2 and -576 centres car 3, so items sit 192 apart; setting the position
		// moves item 3 to the centre.
		Assert.Equal(-384f, g.row.transform.localPosition.x);
		g.row.transform.localPosition = new Vector3(-576, 0, 0);
		World.Frames(1);
		Assert.Equal(3, App.myCarTempID);
		// The centred item keeps full scale, its neighbour one step away shrinks to 0.7, and item
		// 4's sprite reads alpha 0.
		Assert.Equal(1f, g.items[3].transform.localScale.x);
		Assert.Equal(0.7f, g.items[2].transform.localScale.x, 3);
		Assert.Equal(0f, g.items[4].GetComponentInChildren<UISprite>().alpha, 3);
	}

	[Fact]
	public void J11_BuyingACarTakesItsPriceAndOpensTheAssembly()
	{
		// 2500 coins buy car 1 at 2000 and leave 500; a new purchase sets firstAssem and shows the
		// offscreen cover before scene_mandlgo loads.
		Boot(("coin", 2500));
		var g = GarageScene.Load();
		g.OpenCollection();
		World.Click(g.slotRight);
		World.Frames(2);
		World.Click(g.mandlgo);
		Assert.True(App.IsPurchasedCar(1));
		Assert.Equal(1, App.myCarID);
		Assert.Equal(500, App.MyCoin);
		Assert.True(App.firstAssem && g.offscreen.activeSelf);
		World.Until(() => Application.loadedLevelName == "scene_mandlgo");
	}

	// Short of coins the coin shop opens and nothing is bought; an owned car is rebuilt for free.
	[Fact]
	public void BuyingShortOfCoinsOpensTheShopAndAnOwnedCarIsRebuilt()
	{
		// 1999 is one coin short of car 1's 2000 price.
		Boot(("Car0purchased", 1), ("coin", 1999));
		var g = GarageScene.Load();
		g.OpenCollection();
		World.Click(g.slotRight);
		World.Frames(2);
		World.Click(g.mandlgo);
		Assert.True(g.shop.activeSelf && g.coinContent.activeSelf);
		Assert.False(App.IsPurchasedCar(1));
		// Back on owned car 0 the same button rebuilds: no coins are taken and firstAssem stays
		// false.
		World.Click(g.slotLeft);
		World.Frames(2);
		World.Click(g.mandlgo);
		Assert.False(App.firstAssem);
		Assert.Equal(1999, App.MyCoin);
		World.Until(() => Application.loadedLevelName == "scene_mandlgo");
	}

	[Fact]
	public void J12_GradeUpgradeByCoinsOpensTheAssembly()
	{
		// 3780 exp puts car 0 at grade 0's top level (MAX, full exp bar), which enables the coin
		// upgrade; 2100 coins less the 2000 price leaves 100.
		Boot(("Car0purchased", 1), ("Car0expTotal", 3780), ("coin", 2100));
		var g = GarageScene.Load();
		g.OpenUpgrade();
		Assert.True(g.upgradePanel.activeSelf);
		Assert.Equal("chago_car00", g.nowCar.spriteName);
		Assert.Equal("chago_car01", g.nextCar.spriteName);
		Assert.Equal("Max Lv.7", g.nextMax.text);
		Assert.Equal(2000.ToString("N0"), g.upgradePrice.text);
		// The same upgrade costs 10 gems; the next grade's first stat bar reads 24 of 60 against
		// grade 0's 20.
		Assert.Equal("10", g.gemPrice.text);
		Assert.Equal(24f / 60f, g.nextGradeBars[0].value, 3);
		Assert.True(g.okCoin.GetComponent<UIButton>().isEnabled);
		Assert.Equal(1f, g.exp.value);
		Assert.Equal("MAX", g.level.text);
		World.Click(g.okCoin);
		Assert.Equal(1, App.GetCarGrade(0));
		Assert.Equal(100, App.MyCoin);
		World.Until(() => Application.loadedLevelName == "scene_mandlgo");
	}

	// Below the grade's top level coins can't upgrade; short of gems the cash shop opens; enough gems pay.
	[Fact]
	public void GradeUpgradeNeedsTheTopLevelOrGems()
	{
		// With no exp car 0 is below its top level, so only gems can pay, and 9 gems is one short
		// of 10.
		Boot(("Car0purchased", 1), ("coin", 99999), ("gem", 9));
		var g = GarageScene.Load();
		g.OpenUpgrade();
		Assert.False(g.okCoin.GetComponent<UIButton>().isEnabled);
		World.Click(g.okGem);
		Assert.True(g.shop.activeSelf && g.cashContent.activeSelf);
		Assert.Equal(0, App.GetCarGrade(0));
		// Exactly 10 gems pays and leaves 0.
		App.MyGem = 10;
		World.Click(g.okGem);
		Assert.Equal(1, App.GetCarGrade(0));
		Assert.Equal(0, App.MyGem);
		World.Click(g.cancel);
		Assert.False(g.upgradePanel.activeSelf);
	}

	[Fact]
	public void J13_StatUpgradeTakesItsPriceAndRedraws()
	{
		// Car 0 at grade 1 makes each stat price twice grade 0's.
		Boot(("Car0purchased", 1), ("Car0grade", 1), ("coin", 1000));
		var g = GarageScene.Load();
		g.Browse();
		World.Frames(2);
		// Opening the stats hides the item window at once; the stat window is drawn two frames
		// later.
		World.Click(g.statsOpen);
		Assert.False(g.itemWindow.activeSelf);
		World.Frames(2);
		// Battery at level 0 shows as Lv.1 and costs 100 × (1 + 1) × 2^0 = 200; at level 1 it
		// costs 100 × 2 × 2^1 = 400, and the bar reads 1 of 5 levels as 0.2.
		Assert.Equal("200", g.statPrice[0].text);
		Assert.Equal("Lv.1", g.statLevel[0].text);
		World.Click(g.statButtons[0]);
		Assert.Equal(1, App.GetCarLvBattery());
		Assert.Equal(800, App.MyCoin);
		Assert.Equal("400", g.statPrice[0].text);
		Assert.Equal("Lv.2", g.statLevel[0].text);
		Assert.Equal(0.2f, g.statBars[0].value, 3);
		World.Click(g.statsClose);
		Assert.False(g.statsWindow.activeSelf);
	}

	// 100 * (grade + 1) * 2^level up to level 5, where the max marker replaces the price; short -> shop.
	[Fact]
	public void StatPriceDoublesUpToTheCapAndShortCoinsOpenTheShop()
	{
		// Battery at level 3 on grade 0: 100 × 1 × 2^3 = 800 takes 2400 to 1600, then 2^4 gives
		// 1600 and takes it to 0 at the cap of 5.
		Boot(("Car0purchased", 1), ("Car0lvBattery", 3), ("coin", 2400));
		var g = GarageScene.Load();
		g.Browse();
		World.Frames(2);
		World.Click(g.statsOpen);
		World.Frames(2);
		World.Click(g.statButtons[0]);
		Assert.Equal(1600, App.MyCoin);
		World.Click(g.statButtons[0]);
		Assert.Equal(0, App.MyCoin);
		Assert.Equal(5, App.GetCarLvBattery());
		// At the cap the max marker shows, and both the button and the price's parent are hidden.
		Assert.True(g.statMax[0].activeSelf);
		Assert.False(g.statButtons[0].activeSelf || g.statPrice[0].transform.parent.gameObject.activeSelf);
		// Motor at level 0 costs 100 and the balance is 0, so the coin shop opens and the level
		// stays 0.
		World.Click(g.statButtons[1]);
		Assert.True(g.shop.activeSelf && g.coinContent.activeSelf);
		Assert.Equal(0, App.GetCarLvMotor());
	}
}
