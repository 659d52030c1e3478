// The garage (scene_chago) objects of the skill, item, option, rate, mission, event and play jobs, made as the
// scene holds them over a booted title (AppGlobal and the managers), and the tests of those jobs.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static TitleScene;

/// <summary>
/// Builds the garage objects for the tests and keeps them in static fields, so each test's Load
/// replaces what the previous test left. The builders return the garage button that opens each
/// window and hand the window back through an out parameter.
/// </summary>
public static class Garage2Scene
{
	/// <summary>
	/// Load sets these and the tests read them afterwards. The coin and cash buttons are wired to
	/// them, so a shortage test can check which shop tab opened.
	/// </summary>
	public static GameObject ui, shop, coinContent, cashContent;

	// Boots the title until the login is done, loads the garage with the player's coins and gems, and
	// makes its input manager and the coin and cash buttons that open the shop.
	public static void Load(int coins = 0, int gems = 0, int mission = 0)
	{
		// Load calls Fresh before Boot, where Restart only destroys the objects and boots again
		// over the same saves.
		World.Fresh();
		World.Boot();
		Application.LoadLevel("scene_chago");
		// The balances are written after the garage level loads, so they replace whatever the boot
		// left on AppGlobal, which is kept across loads.
		AppGlobal.self.MyCoin = coins;
		AppGlobal.self.MyGem = gems;
		AppGlobal.self.MissionNumber = mission;
		ui = Make("UI Root");
		// The exit panel starts hidden. The tests read ChagoInputManager.self.objectPopup to see
		// which window the input manager holds as open.
		Add<ChagoInputManager>(Make("InputManager"), m => m.objectExitPanel = Hidden("ExitPanel", ui));
		shop = Hidden("ShopPanel", ui);
		coinContent = Hidden("CoinContent", shop);
		cashContent = Hidden("CashContent", shop);
		var popup = Hidden("EventPopup", ui);
		// Both buttons share the shop panel and the event popup but each has its own content tab:
		// coin opens CoinContent and cash opens CashContent. That is how the shortage test tells a
		// coin shortage from a gem shortage.
		Add<ChagoCoinButtonLogic>(Make("CoinButton", ui), b => { b.objectShopPanel = shop; b.objectCoinContent = coinContent; b.objectEventPopup = popup; });
		Add<ChagoCashButtonLogic>(Make("CashButton", ui), b => { b.objectShopPanel = shop; b.objectCashContent = cashContent; b.objectEventPopup = popup; });
	}

	// Quits (every object gone) and starts the game again over the same saves, until the login is done.
	public static void Restart()
	{
		World.Frames(2); // the last save reaches the disk
		World.DestroyAll();
		World.Boot();
	}

	/// <summary>
	/// A visible object with a UILabel; the label is returned, not its object.
	/// </summary>
	public static UILabel Label(string name, GameObject parent) { return Add<UILabel>(Make(name, parent)); }

	/// <summary>
	/// Makes a visible object with a UIButton, then adds T, whose fields the inspector callback
	/// fills. Objects that must start hidden get the two components added by hand instead, as
	/// BoosterBuy does in Items.
	/// </summary>
	public static GameObject Button<T>(string name, GameObject parent, Action<T> inspector = null) where T : Component
	{
		var go = Make(name, parent);
		Add<UIButton>(go);
		Add<T>(go, inspector);
		return go;
	}

	// A skill row of the enchant window: buy button, price, max marker, 5-step grade slider.
	static void Skill<T>(string name, GameObject window, Action<T, UISlider, UILabel, GameObject, GameObject> inspector) where T : Component
	{
		var row = Make(name, window);
		// Five steps give the values 0, 0.25, 0.5, 0.75 and 1, so grade 1 shows as 0.25, as J14
		// checks.
		var slider = Add<UISlider>(Make("Slider", row), s => s.numberOfSteps = 5);
		var price = Make("Price", row);
		var label = Label("PriceLabel", price);
		var max = Hidden("Max", row);
		// The button comes last, so the callback can hand T the slider, label, max marker and
		// price box already made.
		Button<T>("Button", row, t => inspector(t, slider, label, max, price));
	}

	// The enchant window (closed) and the garage button that opens it.
	public static GameObject Skills(out GameObject window)
	{
		var w = window = Hidden("EnchantWindow", ui);
		// Only the bolt row also gets the Multifly label, which sits on the window itself. The
		// tests expect x3 at bolt grade 1 and x6 at grade 4.
		Skill<EnchantBolt>("Bolt", w, (e, s, l, m, p) => { e.slider = s; e.label = l; e.objectMax = m; e.objectPrice = p; e.labelMultifly = Label("Multifly", w); });
		Skill<EnchantBooster>("Booster", w, (e, s, l, m, p) => { e.slider = s; e.label = l; e.objectMax = m; e.objectPrice = p; });
		Skill<EnchantKlaxon>("Klaxon", w, (e, s, l, m, p) => { e.slider = s; e.label = l; e.objectMax = m; e.objectPrice = p; });
		// The coin multiplier row gets no slider or price label. It is paid in gems, and after one
		// purchase its max marker replaces its button.
		Skill<EnchantCoin>("Coin", w, (e, s, l, m, p) => { e.objectMax = m; e.objectPrice = p; });
		Button<EnchantExit>("Exit", w, e => e.objectEnchantWindow = w);
		// Returns the garage button rather than the window, so a test clicks it to open the
		// enchant window it got through window.
		return Button<ChagoBoostBuyButtonLogic>("BoostBuyButton", ui, b => b.objectEnchantWindow = w);
	}

	// The shield and booster window (closed): select buttons, buy buttons with their select marks, counts.
	public static GameObject Items(out GameObject window)
	{
		var w = window = Hidden("ShieldWindow", ui);
		GameObject shieldSelect = Make("ShieldSelect", w), boosterSelect = Make("BoosterSelect", w);
		GameObject shieldBuy = Button<ChagoShieldBuyButtonLogic>("ShieldBuy", w), shieldMark = Make("ShieldMark", w);
		// BoosterBuy and its mark start hidden, which is why the next lines add UIButton and the
		// logic by hand instead of using Button<T>, which makes a visible object.
		GameObject boosterBuy = Hidden("BoosterBuy", w), boosterMark = Hidden("BoosterMark", w);
		Add<UIButton>(boosterBuy);
		Add<ChagoBoosterBuyButtonLogic>(boosterBuy);
		Add<UIButton>(shieldSelect);
		// Each select button knows the other select button, its own buy button and its own mark.
		// J15 checks that selecting the booster hides the shield's buy button and mark, shows the
		// booster's, and leaves only the other select enabled.
		Add<ChagoShieldSelectButtonLogic>(shieldSelect, b => { b.objectBooster = boosterSelect; b.objectButton = shieldBuy; b.objectSelect = shieldMark; });
		Add<UIButton>(boosterSelect);
		Add<ChagoBoosterSelectButtonLogic>(boosterSelect, b => { b.objectShield = shieldSelect; b.objectButton = boosterBuy; b.objectSelect = boosterMark; });
		// The two count labels show how many shields and boosters are owned; J15 expects "1" each
		// after one purchase.
		Add<ChagoShieldCountLabelLogic>(Label("ShieldCount", w).gameObject);
		Add<ChagoBoosterCountLabelLogic>(Label("BoosterCount", w).gameObject);
		Button<ChagoShieldExitButtonLogic>("Exit", w, b => b.objectWindow = w);
		return Button<ShieldButtonLogic>("ShieldButton", ui, b => b.objectShieldWindow = w);
	}

	// The option window (closed): toggles and sliders wired to their scripts' OnValueChange, as NGUI does.
	public static GameObject Options(out GameObject window)
	{
		var w = window = Hidden("OptionWindow", ui);
		Toggle<ChagoOptionSoundBGM>("BGM", w, (o, t) => o.objectToogle = t);
		Slider<ChagoOptionSoundBGM_Slider>("BGMSlider", w, (o, s) => o.objectSlider = s);
		Toggle<ChagoOptionSoundFX>("FX", w, (o, t) => o.objectToogle = t);
		Slider<ChagoOptionSoundFX_Slider>("FXSlider", w, (o, s) => o.objectSlider = s);
		Toggle<ChagoOptionVibration>("Vibration", w, (o, t) => o.objectToogle = t);
		// The sensitivity script needs no field, so its callback is empty; the slider still
		// reaches it through onChange.
		Slider<ChagoOptionSensitivity_Slider>("Sensitivity", w, (o, s) => { });
		return Button<ChagoOptionButtonLogic>("OptionButton", ui, b => b.objectOptionWindow = w);
	}

	static void Toggle<T>(string name, GameObject parent, Action<T, GameObject> inspector) where T : MonoBehaviour
	{
		var go = Make(name, parent);
		var toggle = Add<UIToggle>(go);
		// The delegate is added inside the callback, once T exists, and names OnValueChange as a
		// string. Setting the toggle's value then calls that method, which the option tests rely
		// on when they change values directly.
		Add<T>(go, o => { inspector(o, go); toggle.onChange.Add(new EventDelegate(o, "OnValueChange")); });
	}

	static void Slider<T>(string name, GameObject parent, Action<T, GameObject> inspector) where T : MonoBehaviour
	{
		var go = Make(name, parent);
		var slider = Add<UISlider>(go);
		Add<T>(go, o => { inspector(o, go); slider.onChange.Add(new EventDelegate(o, "OnValueChange")); });
	}

	// The challenge missions: an always shown root holding the success popup and the mission list (closed,
	// nine items with three step marks), and the garage button that opens the list.
	public static GameObject Challenge(out GameObject list)
	{
		// The root stays active, so its window logic runs at start even while the list is closed.
		var root = Make("ChallengeMission", ui);
		var success = Hidden("Success", root);
		// The success popup's scale tween starts disabled, from 0.1 over 0.3 seconds, so nothing
		// animates until it is enabled.
		Add<TweenScale>(success, t => { t.enabled = false; t.from = new Vector3(0.1f, 0.1f, 1); t.duration = 0.3f; });
		Add<ChallengeMissionSucessWindowLogic>(success, w => w.objectDesc = Localized("Desc", success));
		Add<ChallengeMissionWindowLogic>(root, w => w.objectSuccessWindow = success);
		var l = list = Hidden("List", root);
		Add<ChallengeMissionContentsLogic>(l);
		// Nine items, one per challenge mission; J20 reads Item0, Item1 and Item8.
		for (int i = 0; i < 9; ++i) {
			var item = Make("Item" + i, l);
			var reward = Make("Reward", item);
			Add<ChallengeMissionItemLogic>(item, m => {
				// The index comes from the object's name after the four characters of "Item", so
				// Item7 gives 7.
				m.index = int.Parse(item.name.Substring(4));
				m.objectReward = reward;
				m.objectRewardLabel = Label("Label", reward).gameObject;
				// Three step marks, all hidden at first. After one step of mission 0, J20 expects
				// Step0 of Item0 shown and Step1 still hidden.
				m.objectStep = new[] { Hidden("Step0", item), Hidden("Step1", item), Hidden("Step2", item) };
				m.objectDesc = Localized("Desc", item);
			});
		}
		// The highlight is made hidden on the UI root. J20 looks it up with GameObject.Find, which
		// sees only active objects: it must be found after the first frame and not after the
		// click.
		return Button<ChallengeMissionButtonLogic>("ChallengeButton", ui, b => { b.objectChallengeMissionWindow = l; b.objectHighLight = Hidden("HighLight", ui); });
	}

	/// <summary>
	/// A label with a UILocalize. The tests read its key to see which mission text an item or popup
	/// shows.
	/// </summary>
	static GameObject Localized(string name, GameObject parent)
	{
		var go = Label(name, parent).gameObject;
		Add<UILocalize>(go);
		return go;
	}

	// The event window, shown at the garage's start, with its sliding popup, and the garage's event button.
	public static GameObject Event(out GameObject window)
	{
		// Made active, unlike the other windows, because the event window shows itself when the
		// garage starts.
		var w = window = Make("EventWindow", ui);
		var popup = Hidden("Popup", w);
		var go = Make("GoButton", popup);
		Add<TweenScale>(go, t => t.enabled = false);
		// The popup has a single Go button, passed as a one-element array.
		var logic = Add<EventWindowLogic>(w, e => { e.objectPopup = popup; e.objectOffScreen = Hidden("OffScreen", w); e.objectButtons = new[] { go }; });
		// When the position tween ends it calls the window logic's OnFinished. All three popup
		// tweens start disabled and last 0.3 seconds.
		Add<TweenPosition>(popup, t => { t.enabled = false; t.duration = 0.3f; t.onFinished.Add(new EventDelegate(logic, "OnFinished")); });
		Add<TweenScale>(popup, t => { t.enabled = false; t.duration = 0.3f; });
		Add<TweenAlpha>(popup, t => { t.enabled = false; t.duration = 0.3f; });
		return Button<EventButtonLogic>("EventButton", ui, b => b.objectEventWindow = w);
	}

	/// <summary>
	/// Follows a slash-separated path through Transform.Find, which also reaches inactive children,
	/// so hidden objects can be found. A path that does not exist makes Find return null, and
	/// .gameObject then throws.
	/// </summary>
	public static GameObject Find(GameObject root, string path) { return root.transform.Find(path).gameObject; }
}

public class Garage2Tests
{
	/// <summary>
	/// Shorthand for the AppGlobal instance that boot creates and that outlives scene loads.
	/// </summary>
	static AppGlobal app { get { return AppGlobal.self; } }

	[Fact]
	public void J14_SkillsAreBoughtWithCoinsAndTheCoinMultiplierWithGems()
	{
		// Mission 6 lets the klaxon be bought; the next test, at mission 0, finds its button
		// disabled.
		Garage2Scene.Load(coins: 3000, gems: 60, mission: 6);
		World.Click(Garage2Scene.Skills(out var window));
		World.Frames(1);
		// After one frame the input manager holds the enchant window as its open popup.
		Assert.Same(window, ChagoInputManager.self.objectPopup);
		Assert.Equal("500", Garage2Scene.Find(window, "Bolt/Price/PriceLabel").GetComponent<UILabel>().text);

		World.Click(Garage2Scene.Find(window, "Bolt/Button"));
		World.Click(Garage2Scene.Find(window, "Booster/Button"));
		World.Click(Garage2Scene.Find(window, "Klaxon/Button"));
		World.Click(Garage2Scene.Find(window, "Coin/Button"));
		World.Frames(1);
		// One click each raises bolt, booster and klaxon to grade 1 and the coin multiplier from 1
		// to 2.
		Assert.Equal((1, 1, 1, 2), (app.BoltGrade, app.BoosterGrade, app.KlaxonGrade, app.CoinMultifly));
		// 3000 - 500 - 400 - 400 = 1700 coins, and 60 - 10 shows that the multiplier costs 50
		// gems.
		Assert.Equal((3000 - 500 - 400 - 400, 10), (app.MyCoin, app.MyGem));
		// Each grade doubles the price: bolt goes from 500 to 1000 and klaxon from 400 to 800.
		Assert.Equal("1000", Garage2Scene.Find(window, "Bolt/Price/PriceLabel").GetComponent<UILabel>().text);
		Assert.Equal("800", Garage2Scene.Find(window, "Klaxon/Price/PriceLabel").GetComponent<UILabel>().text);
		Assert.Equal("x3", Garage2Scene.Find(window, "Multifly").GetComponent<UILabel>().text);
		Assert.Equal(0.25f, Garage2Scene.Find(window, "Bolt/Slider").GetComponent<UISlider>().value);
		// The multiplier can be bought only once: its max marker shows and its button hides.
		Assert.True(Garage2Scene.Find(window, "Coin/Max").activeSelf);
		Assert.False(Garage2Scene.Find(window, "Coin/Button").activeSelf);

		World.Click(Garage2Scene.Find(window, "Exit"));
		Assert.False(window.activeSelf);
	}

	[Fact]
	public void SkillPricesDoubleUpToTheMaxGradeAndTheHornWaitsForMissionSix()
	{
		// 8000 coins cover the four bolt grades, 500 + 1000 + 2000 + 4000 = 7500, leaving 500.
		Garage2Scene.Load(coins: 8000);
		World.Click(Garage2Scene.Skills(out var window));
		World.Frames(1);
		var bolt = Garage2Scene.Find(window, "Bolt/Button");
		// The fifth click buys nothing, since grade 4 is the max and the button is already hidden.
		for (int i = 0; i < 5; ++i) World.Click(bolt);
		Assert.Equal((4, 8000 - 500 - 1000 - 2000 - 4000), (app.BoltGrade, app.MyCoin));
		Assert.Equal("x6", Garage2Scene.Find(window, "Multifly").GetComponent<UILabel>().text);
		Assert.False(bolt.activeSelf);
		Assert.False(Garage2Scene.Find(window, "Bolt/Price").activeSelf);
		Assert.True(Garage2Scene.Find(window, "Bolt/Max").activeSelf);
		// At mission 0 the klaxon button stays disabled.
		Assert.False(Garage2Scene.Find(window, "Klaxon/Button").GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void TooFewCoinsOrGemsOpenTheShopAndBuyNothing()
	{
		// 299 coins are one short of a 300 shield and below the 500 bolt price; 49 gems are one
		// short of the multiplier's 50.
		Garage2Scene.Load(coins: 299, gems: 49);
		World.Click(Garage2Scene.Items(out var items));
		World.Click(Garage2Scene.Skills(out var window));
		World.Frames(1);
		World.Click(Garage2Scene.Find(items, "ShieldBuy"));
		Assert.True(Garage2Scene.shop.activeSelf && Garage2Scene.coinContent.activeSelf);
		// The shop is closed between the two clicks, so the next assert shows the bolt button
		// opened it again.
		Garage2Scene.shop.SetActive(false);
		World.Click(Garage2Scene.Find(window, "Bolt/Button"));
		Assert.True(Garage2Scene.shop.activeSelf);
		Assert.Equal((0, 0, 299), (app.MyShield, app.BoltGrade, app.MyCoin));

		World.Click(Garage2Scene.Find(window, "Coin/Button"));
		// A gem shortage opens the cash tab instead, and neither the multiplier nor the gems
		// change.
		Assert.True(Garage2Scene.cashContent.activeSelf);
		Assert.Equal((1, 49), (app.CoinMultifly, app.MyGem));
		Assert.True(Garage2Scene.Find(window, "Coin/Button").activeSelf);
		World.Frames(3); // the shop's stock request to the server ends
	}

	[Fact]
	public void J15_ShieldsAndBoostersAreBoughtAndSelected()
	{
		// 1000 coins pay a 300 shield and a 100 booster, leaving 600.
		Garage2Scene.Load(coins: 1000);
		World.Click(Garage2Scene.Items(out var window));
		World.Frames(1);
		GameObject Get(string name) { return Garage2Scene.Find(window, name); }
		Assert.Same(window, ChagoInputManager.self.objectPopup);
		// The shield is selected at start, so its select button is disabled.
		Assert.False(Get("ShieldSelect").GetComponent<UIButton>().isEnabled);

		World.Click(Get("ShieldBuy"));
		// A shield is bought first, then the booster is selected, which swaps the buy buttons and
		// marks.
		World.Click(Get("BoosterSelect"));
		Assert.Equal((false, false, true, true), (Get("ShieldBuy").activeSelf, Get("ShieldMark").activeSelf, Get("BoosterBuy").activeSelf, Get("BoosterMark").activeSelf));
		Assert.True(Get("ShieldSelect").GetComponent<UIButton>().isEnabled);
		Assert.False(Get("BoosterSelect").GetComponent<UIButton>().isEnabled);
		World.Click(Get("BoosterBuy"));
		World.Frames(1);
		Assert.Equal((1, 1, 1000 - 300 - 100), (app.MyShield, app.MySBooster, app.MyCoin));
		Assert.Equal(("1", "1"), (Get("ShieldCount").GetComponent<UILabel>().text, Get("BoosterCount").GetComponent<UILabel>().text));

		World.Click(Get("Exit"));
		Assert.False(window.activeSelf);
	}

	/// <summary>
	/// The sound manager's sources. The option tests treat index 0 as the music and indices 1 to 7
	/// as the effects.
	/// </summary>
	static AudioSource[] Sources() { return SoundLogic.self.GetComponentsInChildren<AudioSource>(); }

	[Fact]
	public void J16_OptionsSetSoundVibrationAndSensitivity()
	{
		Garage2Scene.Load();
		World.Click(Garage2Scene.Options(out var window));
		World.Frames(1);
		// Music starts switched on at full volume.
		Assert.True(Garage2Scene.Find(window, "BGM").GetComponent<UIToggle>().value);
		Assert.Equal(1f, app.SoundBGM);

		// Each click flips a toggle. Its OnValueChange writes the new setting to AppGlobal and to
		// PlayerPrefs.
		World.Click(Garage2Scene.Find(window, "BGM"));
		World.Click(Garage2Scene.Find(window, "Vibration"));
		// Setting a slider's value fires onChange, so no drag is needed.
		Garage2Scene.Find(window, "FXSlider").GetComponent<UISlider>().value = 0.4f;
		Garage2Scene.Find(window, "Sensitivity").GetComponent<UISlider>().value = 0.8f;
		Assert.Equal((0f, 0.4f, 0, 0.8f), (app.SoundBGM, app.SoundFX, app.VibrateActive, app.SwipeSensitivity));
		Assert.Equal((0f, 0.4f, 0, 0.8f), (PlayerPrefs.GetFloat("SoundBGM"), PlayerPrefs.GetFloat("SoundFX"),
			PlayerPrefs.GetInt("VibrateActive"), PlayerPrefs.GetFloat("SwipeSensitivity")));
		Assert.Equal(0f, Sources()[0].volume);
		// The range 1..8 covers indices 1 through 7, the seven effect sources, each at the FX
		// volume.
		Assert.All(Sources()[1..8], s => Assert.Equal(0.4f, s.volume));
	}

	[Fact]
	public void OptionsComeBackAtTheNextStart()
	{
		Garage2Scene.Load();
		World.Click(Garage2Scene.Options(out var window));
		World.Frames(1);
		// FX and vibration are switched off and sensitivity is lowered. Music is left alone, to
		// check that an untouched option still comes back as 1.
		World.Click(Garage2Scene.Find(window, "FX"));
		World.Click(Garage2Scene.Find(window, "Vibration"));
		Garage2Scene.Find(window, "Sensitivity").GetComponent<UISlider>().value = 0.2f;

		Garage2Scene.Restart();
		// After Restart the values come back from the saves and reach the audio sources.
		Assert.Equal((1f, 0f, 0, 0.2f), (app.SoundBGM, app.SoundFX, app.VibrateActive, app.SwipeSensitivity));
		Assert.Equal((1f, 0f), (Sources()[0].volume, Sources()[1].volume));
	}

	[Fact]
	public void J19_RatingAndLikingOpenTheirPagesAndGiveFiveGemsEach()
	{
		// 1 gem plus 5 for each of the two buttons gives the 11 checked below.
		Garage2Scene.Load(gems: 1);
		var rateDesc = Make("RateDesc", Garage2Scene.ui);
		var likeDesc = Make("LikeDesc", Garage2Scene.ui);
		var rate = Garage2Scene.Button<GoogleRateGameLogic>("RateButton", Garage2Scene.ui, b => b.objectDescWindow = rateDesc);
		var like = Garage2Scene.Button<FacebookLikeLogic>("LikeButton", Garage2Scene.ui, b => b.objectDescWindow = likeDesc);
		// Console output is captured to read the OpenURL lines. It is restored in finally, so a
		// failing click does not leave later output captured.
		var log = new StringWriter();
		var console = Console.Out;
		Console.SetOut(log);
		try { World.Click(rate); World.Click(like); }
		finally { Console.SetOut(console); }
		Assert.Contains("Application.OpenURL https://play.google.com/store/apps/details?id=", log.ToString());
		Assert.Contains("Application.OpenURL https://www.facebook.com/", log.ToString());
		Assert.Equal((11, 1, 1), (app.MyGem, app.GoogleReview, app.FacebookReview));
		// After use, both buttons and both description windows are hidden.
		Assert.False(rate.activeSelf || like.activeSelf || rateDesc.activeSelf || likeDesc.activeSelf);
		// Restart shows that the gems and the two flags were saved.
		Garage2Scene.Restart();
		Assert.Equal((11, 1, 1), (app.MyGem, app.GoogleReview, app.FacebookReview));
	}

	[Fact]
	public void J20_ChallengeButtonShowsTheMissionStepsAndRewards()
	{
		// Challenge missions need mission 9; the next test keeps the button hidden at 8. Mission 0
		// gets one step, and mission 1 gets three, enough to complete it.
		Garage2Scene.Load(mission: 9);
		app.MissionStepIncrease(0);
		for (int i = 0; i < 3; ++i) app.MissionStepIncrease(1);
		var button = Garage2Scene.Challenge(out var list);
		World.Frames(1);
		Assert.True(button.activeSelf && GameObject.Find("HighLight") != null);
		World.Click(button);
		Assert.True(list.activeSelf);
		// Opening the list pauses the game with timeScale 0 and saves that the list has been
		// opened.
		Assert.Equal((0f, 1), (Time.timeScale, PlayerPrefs.GetInt("ChallengeMissionFirst")));
		Assert.Null(GameObject.Find("HighLight"));
		GameObject Get(string name) { return Garage2Scene.Find(list, name); }
		Assert.Equal((true, false), (Get("Item0/Step0").activeSelf, Get("Item0/Step1").activeSelf));
		// Mission 0 at step 1 shows the key ChallengeMission01 with a 1000-coin reward.
		Assert.Equal(("ChallengeMission01", "1000"), (Get("Item0/Desc").GetComponent<UILocalize>().key, Get("Item0/Reward/Label").GetComponent<UILabel>().text));
		// Three steps complete mission 1: its text becomes the completion key and its reward
		// hides.
		Assert.Equal(("ChallengeMissionComplete", false), (Get("Item1/Desc").GetComponent<UILocalize>().key, Get("Item1/Reward").activeSelf));
		// Item8 is untouched, so it shows its first step's key and a 300-coin reward.
		Assert.Equal(("ChallengeMission80", "300"), (Get("Item8/Desc").GetComponent<UILocalize>().key, Get("Item8/Reward/Label").GetComponent<UILabel>().text));
	}

	[Fact]
	public void ChallengeButtonStaysHiddenBeforeMissionNine()
	{
		Garage2Scene.Load(mission: 8);
		var button = Garage2Scene.Challenge(out _);
		World.Frames(1);
		Assert.False(button.activeSelf);
	}

	[Fact]
	public void ChallengeStepsMetInARunArePaidIntoTheCoinsAfterIt()
	{
		// Mission 0 starts at step 1, so the run's 500 bolts meet its next step.
		Garage2Scene.Load(coins: 1000, mission: 9);
		app.MissionStepIncrease(0);
		// Loading the run level destroys the garage objects, which are not kept across loads. The
		// UI root is therefore made again and the challenge objects are rebuilt on it.
		Application.LoadLevel("scene_dalligo");
		Garage2Scene.ui = Make("UI Root");
		var run = Add<RunMainLogic>(Make("RunMain"), r => r.objectAskController = Hidden("AskController"));
		Garage2Scene.Challenge(out _);
		var result = Hidden("ResultWindow", Garage2Scene.ui);
		GameObject home = Add<UIButton>(Make("Home", result)).gameObject, success = Garage2Scene.Find(Garage2Scene.ui, "ChallengeMission/Success");
		Add<TweenPosition>(result, t => t.enabled = false);
		Add<DalligoResultWindowLogic>(result, w => {
			// One label and one hidden object fill every field the result window needs; the test
			// reads only coins and mission steps.
			w.lableDistance = w.labelBolt = w.labelCoin = w.labelMyCoin = w.labelExp = w.labelTotalScore = w.labelTotalScoreBest = Garage2Scene.Label("Label", result);
			w.objectBestTag = w.objectOffscreen = w.objectRateGame = w.objectRateDesc = w.objectLikeGame = w.objectLikeDesc = w.objectJackpot = Hidden("Shown", result);
			w.objectRetry = w.objectHome = home;
		});
		World.Frames(1);

		// The run ends as RunCarLogic.GameOver leaves it: 500 bolts (mission 0 step 1), 150 coins (mission 1
		// step 0), 2 pit stops (mission 8 needs 3); then the result window comes up.
		run.GameState = RunMainLogic.GAMESTATE.RESET;
		(run.boltCount, run.coinCount, run.pitinCount, app.resultCoin) = (500, 150, 2, 150);
		// Showing the result window starts its logic on the run's counts.
		result.SetActive(true);
		// Home stays disabled while a success popup shows. The first popup carries mission 0's key
		// and, once home is enabled again, the popup carries mission 1's key.
		World.Until(() => !home.GetComponent<UIButton>().isEnabled);
		Assert.Equal("ChallengeMission01", Garage2Scene.Find(success, "Desc").GetComponent<UILocalize>().key);
		World.Until(() => home.GetComponent<UIButton>().isEnabled);
		// Mission 0 reaches step 2 and mission 1 step 1. Mission 8 stays at 0, with 2 of the 3 pit
		// stops it needs.
		Assert.Equal((2, 1, 0), (app.MissionStep(0), app.MissionStep(1), app.MissionStep(8)));
		Assert.Equal("ChallengeMission10", Garage2Scene.Find(success, "Desc").GetComponent<UILocalize>().key);
		// The 1000 starting coins, plus 150 from the run, plus 1000 and 300 for the two steps met,
		// give 2450.
		Assert.Equal(1000 + 150 + 1000 + 300, app.MyCoin);
	}

	[Fact]
	public void J20_EventButtonReopensTheEventPopup()
	{
		Garage2Scene.Load();
		// The active event window opens its popup at start; the test waits until the offscreen
		// cover is up.
		var button = Garage2Scene.Event(out var window);
		GameObject popup = Garage2Scene.Find(window, "Popup"), offscreen = Garage2Scene.Find(window, "OffScreen");
		World.Until(() => offscreen.activeSelf);
		Assert.True(popup.activeSelf);
		// Clicking the window closes the popup; once the tweens end, the popup and the offscreen
		// cover are both hidden.
		World.Click(window);
		World.Until(() => !popup.activeSelf);
		Assert.False(offscreen.activeSelf);

		// The event button reopens the popup and stays disabled until the popup is closed again.
		World.Click(button);
		Assert.True(popup.activeSelf);
		Assert.False(button.GetComponent<UIButton>().isEnabled);
		World.Until(() => offscreen.activeSelf);
		World.Click(window);
		World.Until(() => button.GetComponent<UIButton>().isEnabled);
		Assert.False(popup.activeSelf);
	}

	[Fact]
	public void J21_PlayLoadsTheRunSceneOfTheGameMode()
	{
		Garage2Scene.Load();
		// The garage is loaded again on each pass, since the previous pass ended in a run scene.
		foreach (var (mode, scene) in new[] { (0, "scene_dalligo"), (1, "scene_dalligo_maximum"), (2, "scene_dalligo_battle") }) {
			Application.LoadLevel("scene_chago");
			app.gameMode = mode;
			var offscreen = Hidden("Offscreen");
			// The play button is built fresh on a new root for each pass.
			var play = Garage2Scene.Button<ChagoPlayButtonLogic>("PlayButton", Make("UI Root"), b => { b.objectOffscreen = offscreen; b.objectBackground = Make("Background"); });
			World.Click(play);
			// Play shows the offscreen cover and disables itself, so a second click cannot start
			// another load.
			Assert.True(offscreen.activeSelf);
			Assert.False(play.GetComponent<UIButton>().isEnabled);
			World.Until(() => Application.loadedLevelName == scene);
			// A destroyed Unity object converts to false, so this checks that the scene load
			// removed the button.
			Assert.False(play);
			World.Frames(100); // the fade-in ends before the next load
		}
	}
}
