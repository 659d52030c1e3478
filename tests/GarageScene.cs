// Test helper: the mode select and garage scenes (scene_mode, scene_chago) with the objects and inspector
// values the scenes hold, blank objects where they have art. The title boots first: AppGlobal and the
// Google Play, sound and scene managers come from it and are kept across loads.
using System.Linq;
using UnityEngine;
using static TitleScene;

/// <summary>
/// Builds the garage on an instance rather than in statics. Each Load returns a new GarageScene
/// holding the objects it made, and Popups, Browse and Carousel add more under its ui.
/// </summary>
public class GarageScene
{
	public GameObject ui, shop, coinContent, cashContent;

	/// <summary>
	/// Every element except the one at index, in order: Others([a, b, c], 1) gives [a, c].
	/// </summary>
	public static GameObject[] Others(GameObject[] all, int index) { return all.Where((g, i) => i != index).ToArray(); }

	public static UILabel Label(string name, GameObject parent) { return Add<UILabel>(Make(name, parent)); }

	/// <summary>
	/// With steps 0 the slider has no stepping; the grade and stat bars pass 6.
	/// </summary>
	public static UISlider Bar(string name, GameObject parent, int steps = 0)
	{
		return Add<UISlider>(Make(name, parent), s => s.numberOfSteps = steps);
	}

	/// <summary>
	/// A visible object with only a UIButton; callers add the logic themselves.
	/// </summary>
	static GameObject Button(string name, GameObject parent) { return Add<UIButton>(Make(name, parent)).gameObject; }

	// scene_mode: the pit-in, maximum and battle buttons with their highlight, shadow and description,
	// the alerts, the tip window and OK.
	public class Mode
	{
		/// <summary>
		/// One entry per mode: index 0 is pit-in, 1 maximum and 2 battle.
		/// </summary>
		public GameObject[] buttons = new GameObject[3], selects = new GameObject[3], tips = new GameObject[3];
		public UILabel[] descs = new UILabel[3];
		public UILabel alert, googleAlert;
		public GameObject ok;
	}

	public static Mode LoadMode()
	{
		Application.LoadLevel("scene_mode");
		var m = new Mode();
		var ui = Make("UI Root");
		var shadows = new GameObject[3];
		for (int i = 0; i < 3; ++i) {
			m.buttons[i] = Make("ModeButton" + i, ui);
			m.selects[i] = Hidden("Select", m.buttons[i]);
			shadows[i] = Make("Shadow", m.buttons[i]);
			// Descriptions and alerts start at alpha 0 rather than inactive.
			m.descs[i] = Add<UILabel>(Make("Desc" + i, ui), l => l.alpha = 0f);
			m.tips[i] = Hidden("Tip" + i, ui);
		}
		m.alert = Add<UILabel>(Make("Alert", ui), l => l.alpha = 0f);
		m.googleAlert = Add<UILabel>(Make("GoogleAlert", ui), l => l.alpha = 0f);
		// Five objects: the three descriptions, then the alert and the googleAlert. So
		// Others(descs, i) names the other two descriptions and both alerts.
		var descs = m.descs.Select(d => d.gameObject).Concat(new[] { m.alert.gameObject, m.googleAlert.gameObject }).ToArray();
		// Each mode button hides the other buttons' selects and descriptions and shows their
		// shadows. Only maximum and battle get the alert, and only battle also gets googleAlert.
		Add<ModePitinButtonLogic>(m.buttons[0], b => { b.objectSelect = m.selects[0]; b.objectDesc = descs[0]; b.objectShadow = shadows[0];
			b.objectHideList = Others(m.selects, 0); b.objectHideDescList = Others(descs, 0); b.objectShowList = Others(shadows, 0); });
		Add<ModeMaximumButtonLogic>(m.buttons[1], b => { b.objectSelect = m.selects[1]; b.objectDesc = descs[1]; b.objectShadow = shadows[1];
			b.objectAlert = m.alert.gameObject;
			b.objectHideList = Others(m.selects, 1); b.objectHideDescList = Others(descs, 1); b.objectShowList = Others(shadows, 1); });
		Add<ModePvpButtonLogic>(m.buttons[2], b => { b.objectSelect = m.selects[2]; b.objectDesc = descs[2]; b.objectShadow = shadows[2];
			b.objectAlert = m.alert.gameObject; b.objectGoogleAlert = m.googleAlert.gameObject;
			b.objectHideList = Others(m.selects, 2); b.objectHideDescList = Others(descs, 2); b.objectShowList = Others(shadows, 2); });
		Add<ModeTipWindowLogic>(Make("TipWindow", ui), t => t.objectTips = m.tips);
		m.ok = Make("OkButton", ui);
		// The OK button gets no UIButton and no inspector values.
		Add<ModeSelectOkButtonLogic>(m.ok);
		return m;
	}

	// scene_chago's frame: the analytics, the input manager (Escape and popups) and the coin and cash
	// buttons that open the shop.
	public static GarageScene Load()
	{
		// Unlike Garage2Scene.Load, this neither boots nor sets coins, so the caller boots first
		// and sets AppGlobal itself.
		Application.LoadLevel("scene_chago");
		var g = new GarageScene();
		// The analytics components are added to their own objects, as the scene holds them.
		Add<FlurryManager>(Make("FlurryManager"));
		Add<GoogleAnalytics>(Make("GoogleAnalytics"));
		g.ui = Make("UI Root");
		Add<ChagoInputManager>(Make("InputManager"), m => m.objectExitPanel = Hidden("ExitPanel", g.ui));
		g.shop = Hidden("ShopPanel", g.ui);
		g.coinContent = Hidden("CoinContent", g.shop);
		g.cashContent = Hidden("CashContent", g.shop);
		var eventPopup = Hidden("EventPopup", g.ui);
		Add<ChagoCoinButtonLogic>(Make("CoinButton", g.ui), b => {
			b.objectShopPanel = g.shop; b.objectCoinContent = g.coinContent; b.objectEventPopup = eventPopup; });
		Add<ChagoCashButtonLogic>(Make("CashButton", g.ui), b => {
			b.objectShopPanel = g.shop; b.objectCashContent = g.cashContent; b.objectEventPopup = eventPopup; });
		return g;
	}

	// The start-up popups: the first-car choice, the daily attendance and the level-up reward.
	public GameObject firstSelect, firstMandlgo, attendance, levelup, attendanceOk, levelupOk;
	/// <summary>
	/// firstCars has one entry per first-car choice, and checks one entry per attendance mark.
	/// </summary>
	public GameObject[] firstCars = new GameObject[3], checks = new GameObject[5];
	public UILabel levelupReward, levelupLevel;

	public void Popups()
	{
		// All three start-up panels begin hidden; ChagoWindowLogic gets each panel and the
		// level-up reward label.
		firstSelect = Hidden("FirstSelectPanel", ui);
		Add<CarFirstSelectCar0Logic>(firstCars[0] = Make("Car0", firstSelect));
		Add<CarFirstSelectCar1Logic>(firstCars[1] = Make("Car1", firstSelect));
		Add<CarFirstSelectCar2Logic>(firstCars[2] = Make("Car2", firstSelect));
		Add<ChagoFirstMandlgoButtonLogic>(firstMandlgo = Button("FirstMandlgoButton", firstSelect));

		attendance = Hidden("AttendancePanel", ui);
		var window = Hidden("Window", attendance);
		// Five check marks, all hidden, under the window that also serves as the animator object.
		for (int i = 0; i < 5; ++i) checks[i] = Hidden("Check" + i, window);
		attendanceOk = Hidden("OkButton", window);
		Add<DailyAttendanceWindowLogic>(attendance, d => { d.objectCheckList = checks; d.objectOffScreen = Hidden("OffScreen", ui);
			d.objectAnimator = window; d.objectEffect = Hidden("Effect", window); d.objectOkButton = attendanceOk; });

		levelup = Hidden("LevelupPanel", ui);
		levelupLevel = Label("Level", levelup);
		Add<ChagoLevelupLevel>(levelupLevel.gameObject);
		levelupReward = Label("Reward", levelup);
		// The level-up OK button gets no UIButton; its logic gets only the panel.
		Add<ChagoLevelupOk>(levelupOk = Make("OkButton", levelup), o => o.objectLevelupPanel = levelup);

		Add<ChagoWindowLogic>(Make("ChagoWindow", ui), w => { w.objectFirstSelectPanel = firstSelect; w.objectAttendancePanel = attendance;
			w.objectLevelupPanel = levelup; w.objectLevelupRewardLabel = levelupReward.gameObject; });
	}

	// Browsing, buying and upgrading: the slot window and its arrows, the car names, the collection icons
	// and locks of cars 0 and 1, the collection button and window (price, tip, buy and upgrade buttons),
	// the stat, level, exp and grade bars, the best score, the model arrows, the grade upgrade panel, the
	// stat upgrade window and, when asked, the 3D preview.
	public GameObject collectionButton, title0, slotRight, slotLeft, modelLeft, modelRight, mandlgo, upgrade, offscreen;
	public GameObject carRoot;
	public GameObject upgradePanel, okCoin, okGem, cancel, statsOpen, statsWindow, statsClose, itemWindow;
	public UISprite[] slots = new UISprite[3], icons = new UISprite[2];
	public GameObject[] names = new GameObject[6], locks = new GameObject[2];
	public GameObject[] statButtons = new GameObject[4], statMax = new GameObject[4];
	public UISlider[] stats = new UISlider[4], nextGradeBars = new UISlider[4], statBars = new UISlider[4];
	public UISlider exp, grade;
	public UILabel priceLabel, level, best, nextMax, upgradePrice, gemPrice;
	public UILabel[] statPrice = new UILabel[4], statLevel = new UILabel[4];
	public UISprite nowCar, nextCar;

	// Browsing, then the collection view opened from its button.
	public void OpenCollection()
	{
		// The frames before and after the click let the scripts made by Browse, and then the
		// click's results, run.
		Browse();
		World.Frames(2);
		World.Click(collectionButton);
		World.Frames(2);
	}

	// The collection's next model, then its grade upgrade panel.
	public void OpenUpgrade()
	{
		// Moves the collection to the next model before opening its grade upgrade panel.
		OpenCollection();
		World.Click(modelRight);
		World.Frames(2);
		World.Click(upgrade);
		World.Frames(2);
	}

	public void Browse(bool preview = false)
	{
		var slot = Make("SlotWindow", ui);
		for (int i = 0; i < 3; ++i) slots[i] = Add<UISprite>(Make("Slot" + i, slot));
		// The three slot sprites act, in order, as the left, center and right slots.
		var window = Add<ChagoCarSlotWindowLogic>(slot, s => {
			s.slotLeft = slots[0].gameObject; s.slotCenter = slots[1].gameObject; s.slotRight = slots[2].gameObject; });
		slotLeft = Button("LeftButton", ui);
		// The arrows call the slot window's OnClickLeft and OnClickRight by name through their
		// onClick lists.
		slotLeft.GetComponent<UIButton>().onClick.Add(new EventDelegate(window, "OnClickLeft"));
		slotRight = Button("RightButton", ui);
		slotRight.GetComponent<UIButton>().onClick.Add(new EventDelegate(window, "OnClickRight"));
		for (int i = 0; i < 6; ++i) names[i] = Hidden("Name" + i, ui);
		Add<ChargoCarNameWindowLogic>(Make("NameWindow", ui), n => n.objectCarLName = names);
		// Only cars 0 and 1 get collection icons. Each icon holds both the car logic and the lock
		// logic, with the same index.
		for (int i = 0; i < 2; ++i) {
			icons[i] = Add<UISprite>(Make("Collection" + i, ui));
			Add<ChagoCollectionCarLogic>(icons[i].gameObject, c => c.slotIndex = i);
			locks[i] = Make("Lock", icons[i].gameObject);
			Add<ChagoCollectionLockLogic>(icons[i].gameObject, l => { l.index = i; l.objectLock = locks[i]; });
		}

		upgradePanel = Hidden("UpgradePanel", ui);
		nowCar = Add<UISprite>(Make("NowCar", upgradePanel));
		var nowMax = Label("NowMax", upgradePanel);
		Add<ChagoUpgradeNowCarSpriteLogic>(nowCar.gameObject, c => c.objectMaxLevel = nowMax.gameObject);
		nextCar = Add<UISprite>(Make("NextCar", upgradePanel));
		nextMax = Label("NextMax", upgradePanel);
		Add<ChagoUpgradeNextCarSpriteLogic>(nextCar.gameObject, c => c.objectMaxLevel = nextMax.gameObject);
		upgradePrice = Label("Price", upgradePanel);
		Add<ChagoUpgradePriceLabelLogic>(upgradePrice.gameObject);
		gemPrice = Label("GemPrice", upgradePanel);
		Add<ChagoUpgradeOkByCoinButtonLogic>(okCoin = Button("OkByCoin", upgradePanel));
		Add<ChagoUpgradeOkByGemButtonLogic>(okGem = Button("OkByGem", upgradePanel), b => b.objectPrice = gemPrice.gameObject);
		Add<ChagoUpgradeCancelButtonLogic>(cancel = Make("Cancel", upgradePanel));
		// dynamic lets one callback fill curBar and nextBar on four different stat types. The next
		// bars are also kept in nextGradeBars by stat index: speed 0, battery 1, tire 2, motor 3.
		System.Action<dynamic, int> bars = (b, i) => { b.curBar = Bar("Now", b.gameObject); b.nextBar = nextGradeBars[i] = Bar("Next", b.gameObject); };
		Add<ChagoUpgradeStatSpeedLogic>(Make("Speed", upgradePanel), b => bars(b, 0));
		Add<ChagoUpgradeStatBatteryLogic>(Make("Battery", upgradePanel), b => bars(b, 1));
		Add<ChagoUpgradeStatTireLogic>(Make("Tire", upgradePanel), b => bars(b, 2));
		Add<ChagoUpgradeStatMotorLogic>(Make("Motor", upgradePanel), b => bars(b, 3));

		var collection = Hidden("CollectionWindow", ui);
		var tip = Hidden("TipLabel", collection);
		var price = Make("CarPrice", collection);
		priceLabel = Label("PriceLabel", price);
		Add<ChagoCollectionCarPriceLogic>(price, p => p.objectPriceLabel = priceLabel.gameObject);
		offscreen = Hidden("Offscreen", ui);
		Add<ChagoMandlgoButtonLogic>(mandlgo = Button("MandlgoButton", collection), b => b.objectOffscreen = offscreen);
		Add<ChagoUpgradeButtonLogic>(upgrade = Button("UpgradeButton", collection), b => b.objectUpgradePanel = upgradePanel);
		// Button makes it visible, so it is hidden here until the collection logic, which gets it
		// as objectUpgradeButton, shows it.
		upgrade.SetActive(false);
		Add<ChagoCollectionWindowLogic>(collection, c => {
			c.objectTipLabel = tip; c.objectMandlgoButton = mandlgo; c.objectUpgradeButton = upgrade; c.objectCarPrice = price; });
		Add<ChagoCollectionButtonLogic>(collectionButton = Button("CollectionButton", ui), b => {
			b.objectTitleLabel0 = title0 = Make("Title0", ui); b.objectTitleLabel1 = Hidden("Title1", ui);
			b.objectMandlgoButton = mandlgo; b.objectUpgradeButton = upgrade; b.objectCollectionWindow = collection; });

		// stats follows the order speed, battery, tire, motor; the stat upgrade rows below use
		// another order.
		Add<ChagoStatSpeedLogic>((stats[0] = Bar("Speed", ui)).gameObject, s => s.curBar = stats[0]);
		Add<ChagoStatBatteryLogic>((stats[1] = Bar("Battery", ui)).gameObject, s => s.curBar = stats[1]);
		Add<ChagoStatTireLogic>((stats[2] = Bar("Tire", ui)).gameObject, s => s.curBar = stats[2]);
		Add<ChagoStatMotorLogic>((stats[3] = Bar("Motor", ui)).gameObject, s => s.curBar = stats[3]);
		Add<CarLevelLabelLogic>((level = Label("Level", ui)).gameObject);
		Add<ChagoCarExpLogic>((exp = Bar("Exp", ui)).gameObject);
		Add<ChagoCarGradeLogic>((grade = Bar("Grade", ui, 6)).gameObject, c => c.slider = grade);
		Add<ChagoBestScoreLogic>((best = Label("BestScore", ui)).gameObject);
		Add<ChagoModelLeftButtonLogic>(modelLeft = Button("ModelLeft", ui));
		Add<ChagoModelRightButtonLogic>(modelRight = Button("ModelRight", ui));

		// Battery, motor, speed and tire rows: a six-step level bar, the next-level bar, price, level
		// and max marker, and the button.
		statsWindow = Hidden("StatsWindow", ui);
		itemWindow = Make("ItemWindow", ui);
		// Row i is battery, motor, speed and tire for i from 0 to 3. statButtons, statBars,
		// statPrice and statLevel follow that order, not the order of stats.
		for (int i = 0; i < 4; ++i) {
			var row = Make("Stat" + i, statsWindow);
			var bar = statBars[i] = Bar("Bar", row, 6);
			var next = Hidden("NextBar", row);
			// The next-level bar starts hidden, with a slider of default steps.
			Add<UISlider>(next);
			var max = statMax[i] = Hidden("Max", row);
			var box = Make("Price", row);
			var label = statPrice[i] = Label("PriceLabel", box);
			var lv = statLevel[i] = Label("Level", row);
			statButtons[i] = Make("Button", row);
			// One dynamic callback fills the same six fields on whichever upgrade type the row
			// gets.
			System.Action<dynamic> set = b => {
				b.slider = bar; b.labelPrice = label; b.labelLevel = lv; b.objectNextStatBar = next; b.objectMax = max; b.objectPrice = box; };
			if (i == 0) Add<ChagoStatsUpgradeBattery>(statButtons[i], b => set(b));
			if (i == 1) Add<ChagoStatsUpgradeMotor>(statButtons[i], b => set(b));
			if (i == 2) Add<ChagoStatsUpgradeSpeed>(statButtons[i], b => set(b));
			if (i == 3) Add<ChagoStatsUpgradeTire>(statButtons[i], b => set(b));
		}
		Add<ChagoStatsUpgradeWindow>(statsWindow, w => w.objectButtonList = statButtons);
		Add<ChagoStatsUpgradeClose>(statsClose = Make("Close", statsWindow));
		// The stats window's open button gets the window and the item window as the one to
		// disable.
		Add<ChagoStatsUpgradeOpen>(statsOpen = Button("StatsOpen", ui), o => {
			o.objectUpgradeWindow = statsWindow; o.objectDisableWindows = new[] { itemWindow }; });

		// Without preview, no car assets or car root are made. With it, thirty assets are set up,
		// six cars by five models; c = 2 and m = 3 give Chago/Car/Car23.
		if (!preview) return;
		// The car models (blank art): each prefab holds its Animation and the Body the preview shades.
		for (int c = 0; c < 6; ++c)
			for (int m = 0; m < 5; ++m)
				RunScene.Asset("Chago/Car/Car" + c + m, car => { Add<Animation>(car); Add<Renderer>(Make("Body", car)); });
		// The car root is made at the scene root rather than under ui.
		Add<ChagoCarRootLogic>(carRoot = Make("CarRoot"));
	}

	// The car carousel: a row placed for the viewed car, with an item and its glow every 192 units.
	public GameObject row;
	public GameObject[] items = new GameObject[6];

	public void Carousel()
	{
		// The row and its items sit under ui, so the scale set at the end applies to them.
		row = Make("ScrollView", ui);
		for (int i = 0; i < 6; ++i) {
			items[i] = Make("Item" + i, row);
			// Item i sits at x = 192 × i, so item 3 is at 576.
			items[i].transform.localPosition = new Vector3(i * 192, 0, 0);
			var glow = Add<UISprite>(Make("Glow", items[i]));
			Add<CarScrollItemLogic>(items[i], c => { c.index = i; c.spriteGlow = glow; });
		}
		// The scroll view logic is added to the row after all six items and their glows exist.
		Add<ChagoCarScrollViewLogic>(row);
		// The UI root's scale for the screen, under which each unit of the row is a screen pixel.
		ui.transform.localScale = Vector3.one * 0.0015625f;
	}
}
