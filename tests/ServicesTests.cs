// J18 rank and medals, J33 analytics, J34 push: started in the garage (scene_chago) after the title's boot.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	// Boots as the player does: the title logs in and loads the save, then the garage opens.
	static void Garage()
	{
		// World.Boot runs before the level load, so the title's login and save load have run
		// before scene_chago opens.
		World.Boot();
		Application.LoadLevel("scene_chago");
	}

	// A run's end as its result window reports it: score, coins and runs, then the score medals.
	static void RunEnds(int score)
	{
		// The score is written before CalcDalligoResult and read back from resultTotalScore after
		// it. The medals are therefore reported for whatever total the result calculation leaves
		// there, not for the argument directly.
		AppGlobal.self.resultTotalScore = score;
		AppGlobal.self.CalcDalligoResult(RunMainLogic.RUSH_MODE.PITIN, 1);
		GoogleManager.self.ReportAchievement(AppGlobal.self.resultTotalScore);
	}

	/// <summary>
	/// Creates a child object called name under parent and returns the T added to it. RankScene
	/// keeps these labels for its asserts and hands their GameObjects to the rank logic.
	/// </summary>
	static T Part<T>(GameObject parent, string name) where T : Component
	{
		return TitleScene.Add<T>(TitleScene.Make(name, parent));
	}

	[Fact]
	public void J18_SubmittedScoreShowsOnTheWeeklyBoardMarkedAndItsMedal()
	{
		World.Fresh();
		Garage();
		RunEnds(60000);
		// RankScene is built only after the run has ended, so its rank and medal logic start with
		// the score already reported. The two frames let the new components start.
		var rank = new RankScene();
		World.Frames(2);

		World.Click(rank.googleTab);
		// The wait ends once the first row holds the player's name, which is when the Google board
		// has been filled.
		World.Until(() => rank.names[0].text == "Player");

		Assert.True(rank.googleWindow.activeSelf);
		Assert.False(rank.facebookWindow.activeSelf);
		Assert.Equal("60000", rank.scores[0].text);
		// Only row 0 is outlined and row 1 is hidden, so the board holds a single entry and marks
		// it as the player's own.
		Assert.True(rank.outlines[0].activeSelf);
		Assert.False(rank.outlines[1].activeSelf);
		Assert.False(rank.rows[1].activeSelf);
		// The medal window's first child is a medal object, and for a 60000 score its sprite is
		// chago_medal_score2.
		var medal = rank.medals.transform.GetChild(0).GetComponent<UISprite>();
		Assert.Equal("chago_medal_score2", medal.spriteName);

		// A better run, and the board opened again shows the new score, not the one drawn before.
		World.Click(rank.chagoTab);
		RunEnds(90000);
		World.Click(rank.googleTab);
		World.Frames(3);
		Assert.Equal("90000", rank.scores[0].text);

		// Each button asks GooglePlayManager to show its screen. shownUI lists those requests in
		// click order, with the leaderboard entry carrying its board id.
		World.Click(rank.achievements);
		World.Click(rank.leaderboard);
		Assert.Equal(new List<string> { "achievements", "leaderboard:CgkInMqOi50CEAIQAQ" }, SA_Singleton<GooglePlayManager>.instance.shownUI);
	}

	[Fact]
	public void J18_SignedOutOfGoogleNothingIsSubmittedOrShown()
	{
		World.Fresh();
		Garage();
		// Signing out before the run leaves no signed-in player to report the score or medals for.
		GoogleManager.self.Logout();
		RunEnds(60000);
		var rank = new RankScene();
		World.Frames(2);

		World.Click(rank.googleTab);
		// A fixed wait is used because nothing is expected to arrive that Until could watch for.
		World.Frames(5);

		Assert.False(rank.achievements.GetComponent<UIButton>().isEnabled);
		Assert.False(rank.leaderboard.GetComponent<UIButton>().isEnabled);
		Assert.Equal("", rank.names[0].text);
		Assert.Equal(0, rank.medals.transform.childCount);
		// No achievements file exists under persistentDataPath, so no medal was stored.
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "GooglePlay", "achievements.txt")));
	}

	[Fact]
	public void J18_FacebookTabRanksTheNewBestAmongFriends()
	{
		World.Fresh();
		// The account file is written before the title loads so its Facebook login finds a
		// session. The player starts at 0, and the two friends hold 30000 and 90000.
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "facebook_account.json"),
			"{\"loggedIn\": true, \"user\": {\"id\": \"1\", \"first_name\": \"Me\", \"score\": 0}, \"friends\": [" +
			"{\"id\": \"2\", \"first_name\": \"Bob\", \"score\": 30000}, {\"id\": \"3\", \"first_name\": \"Ann\", \"score\": 90000}]}");
		// Booting through TitleScene.Load instead of Garage ends in scene_mode after the Facebook
		// login; the garage is then loaded straight from there.
		TitleScene.Load();
		World.Until(() => Application.loadedLevelName == "scene_mode");
		Application.LoadLevel("scene_chago");
		RunEnds(60000);
		var rank = new RankScene();
		World.Frames(2);

		World.Click(rank.facebookTab);
		World.Frames(2);

		Assert.False(rank.googleWindow.activeSelf);
		Assert.Equal("Me", rank.myName.text);
		Assert.Equal("60000", rank.myScore.text);
		// 60000 falls between 90000 and 30000, so the player ranks second of three.
		Assert.Equal("2", rank.myRank.text);
		// Friend rows list the best score first and leave the player out, so 90000 comes before
		// 30000.
		Assert.Equal(new[] { "Ann", "Bob" }, new[] { rank.fbNames[0].text, rank.fbNames[1].text });
		Assert.Equal("90000", rank.fbScores[0].text);
		Assert.True(rank.fbRows[1].activeSelf);
		Assert.False(rank.fbRows[2].activeSelf);
	}

	[Fact]
	public void J33_GaragePurchaseRecordsItsFlurryAndAnalyticsEvents()
	{
		World.Fresh();
		// 150 coins are stored before the boot so the loaded save holds them. After the first
		// purchase 50 remain, which is too few for a second booster, so one booster costs more
		// than 50.
		PlayerPrefs.SetInt("coin", 150);
		Garage();
		// The buy button is made after the garage has loaded, and one frame lets it start before
		// the clicks.
		var buy = TitleScene.Make("BoosterBuyButton");
		TitleScene.Add<ChagoBoosterBuyButtonLogic>(buy);
		World.Frames(1);
		var analytics = SA_Singleton<AndroidGoogleAnalytics>.instance.calls;
		// Calls made during the boot are cleared, so the list holds only what the clicks sent.
		analytics.Clear();
		// The Flurry calls are written to Console.Out, so it is redirected to capture them. The
		// finally restores it even if a click throws.
		var log = Console.Out;
		var flurry = new StringWriter();
		Console.SetOut(flurry);
		try
		{
			World.Click(buy);
			World.Click(buy);
		}
		finally { Console.SetOut(log); }

		// Only the first is paid for; the second finds 50 coins and records nothing.
		Assert.Equal(1, AppGlobal.self.MySBooster);
		Assert.Equal(50, AppGlobal.self.MyCoin);
		Assert.Equal(new List<string> { "SendEvent(Store, Item, Purchase booster)" }, analytics);
		// Only the FlurryAgent.logEvent lines are kept, and exactly one must be there for the
		// single paid purchase.
		var lines = flurry.ToString().Split(Environment.NewLine);
		Assert.Equal(new[] { "Java com.flurry.android.FlurryAgent.logEvent(purchase booster)" }, Array.FindAll(lines, l => l.Contains("FlurryAgent.logEvent")));
	}

	static string ExtraMessage()
	{
		// extraMessage is a private static field, so it is read by reflection with a null target.
		return (string)typeof(AppGlobal).GetField("extraMessage", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	// The plug-in's native side hands a notification's JSON to its "OneSignal" object.
	static void Notify(string json)
	{
		// GameObject.Find returns null when no active object has that name, so this needs the
		// garage booted first.
		GameObject.Find("OneSignal").SendMessage("OnPushNotificationReceived", json);
	}

	[Fact]
	public void J34_DiscountNotificationSetsTheMessageAppGlobalKeeps()
	{
		World.Fresh();
		Garage();
		Notify("{\"message\": \"Sale\", \"additionalData\": {\"discount\": \"30% off\"}}");
		Assert.Equal("30% off", ExtraMessage());
	}

	[Fact]
	public void J34_BonusAndButtonNotificationsSetTheirMessagesAndPlainOnesKeepIt()
	{
		World.Fresh();
		Garage();
		Notify("{\"message\": \"Gift\", \"additionalData\": {\"bonusCredits\": 100}}");
		Assert.Equal("BONUS CREDITS!", ExtraMessage());
		Notify("{\"message\": \"Pick\", \"additionalData\": {\"actionSelected\": \"id2\"}}");
		Assert.Equal("Pressed ButtonId: id2", ExtraMessage());
		// A notification without additionalData leaves the message set by the one before it.
		Notify("{\"message\": \"Hello\"}");
		Assert.Equal("Pressed ButtonId: id2", ExtraMessage());
	}

	// The garage's rank area: three tabs, the Facebook and Google windows with their rows, the medal row.
	class RankScene
	{
		public GameObject chagoTab, facebookTab, googleTab, facebookWindow, googleWindow, medals, achievements, leaderboard;
		/// <summary>
		/// Twenty Google rows, each with a name, a score, a picture and a hidden outline at the
		/// same index.
		/// </summary>
		public GameObject[] rows = new GameObject[20], outlines = new GameObject[20];
		public UILabel[] names = new UILabel[20], scores = new UILabel[20];
		public GameObject[] fbRows = new GameObject[5];
		public UILabel[] fbNames = new UILabel[5], fbScores = new UILabel[5];
		public UILabel myName, myScore, myRank;

		public RankScene()
		{
			// Both windows start hidden, and only a tab click shows one.
			var ui = TitleScene.Make("UI Root");
			facebookWindow = TitleScene.Hidden("FacebookRankWindow", ui);
			googleWindow = TitleScene.Hidden("GoogleRankWindow", ui);
			var pictures = new GameObject[20];
			for (int i = 0; i < 20; i++)
			{
				rows[i] = TitleScene.Make("Rank" + i, googleWindow);
				names[i] = Part<UILabel>(rows[i], "Name");
				scores[i] = Part<UILabel>(rows[i], "Score");
				pictures[i] = Part<UITexture>(rows[i], "Picture").gameObject;
				outlines[i] = TitleScene.Hidden("Outline", rows[i]);
			}
			// The rank logic takes GameObjects, so the labels are mapped back to theirs with
			// ConvertAll.
			TitleScene.Add<GoogleFriendRankLogic>(googleWindow, f => {
				f.objectNameList = Array.ConvertAll(names, l => l.gameObject);
				f.objectScoreList = Array.ConvertAll(scores, l => l.gameObject);
				f.objectPictureList = pictures;
				f.objectOutline = outlines;
			});
			TitleScene.Add<GoogleRankWindowLogic>(googleWindow, w => { w.objectFriendRank = googleWindow; w.objectRankList = rows; });

			var fbPictures = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				fbRows[i] = TitleScene.Make("Rank" + i, facebookWindow);
				fbNames[i] = Part<UILabel>(fbRows[i], "Name");
				fbScores[i] = Part<UILabel>(fbRows[i], "Score");
				fbPictures[i] = Part<UITexture>(fbRows[i], "Picture").gameObject;
			}
			TitleScene.Add<FacebookFriendRankLogic>(facebookWindow, f => {
				f.objectNameList = Array.ConvertAll(fbNames, l => l.gameObject);
				f.objectScoreList = Array.ConvertAll(fbScores, l => l.gameObject);
				f.objectPictureList = fbPictures;
			});
			// The player's own name, score, rank and picture sit on the Facebook window, apart
			// from the friend rows.
			myName = Part<UILabel>(facebookWindow, "MyName");
			myScore = Part<UILabel>(facebookWindow, "MyScore");
			myRank = Part<UILabel>(facebookWindow, "MyRank");
			var myPicture = Part<UITexture>(facebookWindow, "MyPicture").gameObject;
			TitleScene.Add<FacebookRankWindowLogic>(facebookWindow, w => {
				w.objectMyProfile = myPicture; w.objectMyName = myName.gameObject; w.objectMyScore = myScore.gameObject;
				w.objectMyRank = myRank.gameObject; w.objectFriendRank = facebookWindow; w.objectRankList = fbRows;
				w.defaultTexture = Resources.Load<Texture2D>("Textures/profile_default");
			});

			chagoTab = TitleScene.Make("ChagoTab", ui);
			facebookTab = TitleScene.Make("FacebookTab", ui);
			googleTab = TitleScene.Make("GoogleTab", ui);
			foreach (var tab in new[] { chagoTab, facebookTab, googleTab })
			{
				TitleScene.Add<UISprite>(tab);
				TitleScene.Add<UIButton>(tab);
			}
			// Each tab's logic is given both windows and the other two tabs, so any tab can switch
			// which window is shown.
			TitleScene.Add<ChagoTitleButtonLogic>(chagoTab, b => {
				b.objectFacebookWindow = facebookWindow; b.objectGoogleWindow = googleWindow;
				b.objectFacebookButton = facebookTab; b.objectGoogleButton = googleTab;
			});
			TitleScene.Add<FacebookRankButtonLogic>(facebookTab, b => {
				b.objectFacebookWindow = facebookWindow; b.objectChagoButton = chagoTab;
				b.objectGoogleWindow = googleWindow; b.objectGoogleButton = googleTab;
			});
			TitleScene.Add<GoogleRankButtonLogic>(googleTab, b => {
				b.objectGoogleWindow = googleWindow; b.objectChagoButton = chagoTab;
				b.objectFacebookWindow = facebookWindow; b.objectFacebookButton = facebookTab;
			});

			// Both Google buttons carry a UIButton so their isEnabled can be checked while signed
			// out.
			achievements = TitleScene.Make("GoogleAchievementButton", ui);
			TitleScene.Add<UIButton>(achievements);
			TitleScene.Add<GoogleAchievementButtonLogic>(achievements);
			leaderboard = TitleScene.Make("GoogleLeaderboardButton", ui);
			TitleScene.Add<UIButton>(leaderboard);
			TitleScene.Add<GoogleLeaderboardButtonLogic>(leaderboard);

			medals = TitleScene.Make("MedalWindow", ui);
			TitleScene.Add<ChagoMedalWindowLogic>(medals, m => {
				m.objectPrefabScore = Prefab("chago_medal_score");
				m.objectPrefabRun = Prefab("chago_medal_run");
				m.objectPrefabCoin = Prefab("chago_medal_coin");
				m.objectPrefabGem = Prefab("chago_medal_gem");
				m.objectPrefabAssem = Prefab("chago_medal_assem");
			});
		}

		// A medal prefab: a placeholder for its art holding the sprite the medal shows.
		static GameObject Prefab(string name)
		{
			// The cast expects a GameObject under Prefabs/. The UISprite added here is the one
			// whose spriteName J18 checks on the first medal.
			var prefab = (GameObject)Resources.Load("Prefabs/" + name);
			prefab.AddComponent<UISprite>();
			return prefab;
		}
	}
}
