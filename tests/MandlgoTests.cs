// Car assembly (scene_mandlgo): J22 assemble and get paid, J23 share on Facebook, J24 tutorial, pause, give up.
using UnityEngine;
using Xunit;
using static TitleScene;

public class MandlgoTests
{
	// The assembly scene's objects with the references scene_mandlgo gives them.
	class Scene
	{
		public Workbench bench;
		public GameObject alert, resume, giveup, home, tutorial, auto, autoAlert, best, close, facebook, balloon, share, shareButton;
		public UILabel coin;

		/// <summary>
		/// Makes each object of the scene with Make or Hidden and gives it its references through
		/// Add's callbacks; model stays null unless a test passes one, as the hand-build test does
		/// with its own car.
		/// </summary>
		public Scene(WorkbenchModel model = null)
		{
			Add<Light>(Make("BG Light"));
			var ui = Make("UI Root");
			alert = Hidden("AlertWindow", ui);
			// The bench pauses with the same alert window that the resume button hides and the
			// home button shows.
			bench = Add<Workbench>(Make("Workbench"), w => { w.model = model; w.objectPause = alert; });
			resume = Make("ResumeButton", alert);
			Add<MandlgoResumeButtonLogic>(resume, b => b.alertWindow = alert);
			giveup = Make("GiveupButton", alert);
			Add<MandlgoGiveupButtonLogic>(giveup);
			home = Make("HomeButton", ui);
			Add<UIButton>(home);
			Add<MenuHomeButtonLogic>(home, b => b.alertWindow = alert);

			tutorial = Hidden("TutorialWindow", ui);
			Add<MandlgoTutorialExitButtonLogic>(Make("ExitButton", tutorial), b => b.tutorialWindow = tutorial);
			var manual = Make("ManualButton", ui);
			Add<UIButton>(manual);
			Add<MandlgoTutorialButtonLogic>(manual, b => b.tutorialWindow = tutorial);
			Add<MandlgoTutorialPanel>(Make("TutorialPanel", ui), p => p.objectTutorial = tutorial);

			autoAlert = Hidden("FirstAutoAlert", ui);
			auto = Make("AutoButton", ui);
			Add<MandlgoAutoButtonLogic>(auto, b => { b.workbench = bench; b.objectFirstAutoAlert = autoAlert; b.objectAutoBtn = auto; });

			best = Hidden("BestScoreWindow", ui);
			var score = Add<UILabel>(Make("ScoreLabel", best));
			Add<MandlgoBestScoreLogic>(best, w => w.objectScoreLabel = score.gameObject);
			Add<DallatraUIButtonPlayAnimation>(best);
			close = Make("CloseButton", best);
			Add<MandlgoResultClose>(close, b => b.resultWindow = best);
			balloon = Hidden("Ballon", ui);
			Add<MandlgoResultBallonLogic>(balloon, l => {
				l.labelBattery = Add<UILabel>(Make("Battery", balloon));
				l.labelMotor = Add<UILabel>(Make("Motor", balloon));
				l.labelTire = Add<UILabel>(Make("Tire", balloon));
			});

			var rewardPost = Hidden("RewardPost", ui);
			facebook = Hidden("FacebookButton", ui);
			share = Hidden("SharePopup", ui);
			Add<UIButton>(facebook);
			Add<MandlgoFacebookButtonLogic>(facebook, b => {
				// Home and manual are hidden while sharing; the share button also holds them, and
				// the share test expects home enabled again after the posts.
				b.objectHideList = new[] { home, manual };
				b.objectShare = share; b.objectManualBtn = manual; b.objectHomeBtn = home; b.objectRewardPost = rewardPost;
			});
			var message = Add<UILabel>(Make("Message", share));
			Add<MandlgoFacebookShareMessageLogic>(message.gameObject);
			var input = Make("Input", share);
			Add<UIInput>(input);
			Add<MandlgoFacebookInputLogic>(input);
			shareButton = Make("ShareButton", share);
			Add<UIButton>(shareButton);
			Add<MandlgoFacebookShareButtonLogic>(shareButton, b => {
				// The Posted notice is made hidden inside the share popup.
				b.objectShareMessage = message.gameObject; b.objectNotifyPosted = Hidden("Posted", share);
				b.objectManualBtn = manual; b.objectHomeBtn = home; b.objectShareBtn = facebook; b.objectRewardFacebookPost = rewardPost;
			});

			coin = Add<UILabel>(Make("CoinLabel", ui));
			Add<MandlgoResultPanelLogic>(Make("ResultPanel", ui), p => {
				p.objectResultWindow = Hidden("ResultWindow", ui);
				p.objectBestScoreWindow = best;
				p.objectFacebookButton = facebook;
				p.objectFacebookPostMessage = Hidden("PostMessage", ui);
				p.objectJackpot = Hidden("Jackpot", ui);
				p.objectBallon = balloon;
				p.labelCoin = coin;
				p.labelShadow = Add<UILabel>(Make("CoinShadow", ui));
			});
			// One frame is stepped only after every reference above is set.
			World.Frames(1);
		}

		// The auto button: the first press ever only explains, the next one assembles.
		public void AutoAssemble()
		{
			World.Click(auto);
			// The second press comes only if the first showed the explanation, so the helper works
			// on a first run and on later ones.
			if (autoAlert.activeSelf) World.Click(auto);
			// The Facebook button showing marks the end of the result.
			World.Until(() => facebook.activeSelf);
		}
	}

	// The title until its buttons take taps, then the guest button; the next scene comes while the mode menu still fades in.
	static void Boot()
	{
		World.Fresh();
		Load();
		var guest = GameObject.Find("GuestButton");
		// The guest button is tapped only once it is enabled, and the wait ends as soon as
		// scene_mode is loaded.
		World.Until(() => guest.GetComponent<UIButton>().isEnabled);
		World.Click(guest);
		World.Until(() => Application.loadedLevelName == "scene_mode");
	}

	static Scene Mandlgo()
	{
		Boot();
		// Loads scene_mandlgo straight after the title, without the garage.
		Application.LoadLevel("scene_mandlgo");
		return new Scene();
	}

	/// <summary>
	/// One 0.025 s step with Escape held.
	/// </summary>
	static void Escape() { Application.Step(0.025f, KeyCode.Escape); }

	[Fact]
	public void J22_AutoAssemblyPaysTheFirstBuildThenTheLaterOnes()
	{
		Boot();
		Application.LoadLevel("scene_chago");
		// The garage's first-build button, made alone in scene_chago, makes this the player's
		// first build.
		var buy = Make("FirstMandlgoButton");
		Add<UIButton>(buy);
		Add<ChagoFirstMandlgoButtonLogic>(buy);
		World.Click(buy);
		World.Until(() => Application.loadedLevelName == "scene_mandlgo");
		var s = new Scene();
		int coins = AppGlobal.self.MyCoin;

		// The first press ever only shows the explanation; the bench finishes on the second.
		World.Click(s.auto);
		Assert.True(s.autoAlert.activeSelf);
		Assert.False(s.bench.model.completedAssemble);
		World.Click(s.auto);
		World.Until(() => s.best.activeSelf);
		Assert.True(s.bench.model.completedAssemble);
		// The first build pays 300, and the coin label shows that pay, not the balance.
		Assert.Equal(coins + 300, AppGlobal.self.MyCoin);
		Assert.Equal("300", s.coin.text);
		// The code gives no balloon: none is shown and none waits for the next run.
		Assert.False(s.balloon.activeSelf);
		Assert.Equal(-1, PlayerPrefs.GetInt("car0Balloon", 0));
		World.Click(s.close);
		// Thirty frames after closing, the best-score window has shrunk to scale 0.
		World.Frames(30);
		Assert.Equal(0f, s.best.transform.localScale.x);

		Application.LoadLevel("scene_mandlgo");
		// A second build in a fresh scene pays 5 more (305 in all) and counts two assemblies.
		s = new Scene();
		s.AutoAssemble();
		Assert.Equal(coins + 305, AppGlobal.self.MyCoin);
		Assert.Equal(2, AppGlobal.self.AccumulatedAssem);
	}

	[Fact]
	public void J23_TheFirstSharePays20GemsAndASecondNone()
	{
		var s = Mandlgo();
		s.AutoAssemble();
		int gems = AppGlobal.self.MyGem;

		World.Click(s.facebook);
		// The first tap only logs in; the loop then posts twice.
		World.Until(() => FacebookManager.self.IsAuthorized);
		for (int post = 0; post < 2; post++)
		{
			World.Click(s.facebook);
			World.Until(() => s.share.activeSelf);
			World.Click(s.shareButton);
			// Both times the gems stand 20 above the start, so only the first post pays.
			Assert.Equal(gems + 20, AppGlobal.self.MyGem);
			World.Until(() => !s.share.activeSelf);
		}
		// Both posts are recorded by the Facebook service, and the home button is enabled again.
		Assert.Equal(2, SA_Singleton<SPFacebookGame>.instance.posts.Count);
		Assert.True(s.home.GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void J24_TutorialPauseResumeAndGiveUp()
	{
		var s = Mandlgo();
		// The tutorial is shown on entry and Escape closes it.
		Assert.True(s.tutorial.activeSelf);
		Escape();
		Assert.False(s.tutorial.activeSelf);

		// Home pauses with timeScale 0 and shows the alert; resume sets 1 and hides it.
		World.Click(s.home);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(s.alert.activeSelf);
		World.Click(s.resume);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(s.alert.activeSelf);

		// Losing application focus pauses the same way.
		AppGlobal.self.gameObject.SendMessage("OnApplicationFocus", false);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(s.alert.activeSelf);
		// Given up while the scene still fades in: the scene changes all the same.
		World.Click(s.giveup);
		World.Until(() => Application.loadedLevelName == "scene_chago");
		// Giving up restores timeScale 1 as the garage loads.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TappingEveryPartBuildsByHandForTheLaterBuildPay()
	{
		Boot();
		Application.LoadLevel("scene_mandlgo");
		// A car made by hand with a Wheel and a Body: the Wheel is tapped twice without finishing,
		// then the Body finishes it.
		var car = Make("car00");
		var wheel = Make("Wheel", car);
		Make("Body", car);
		var s = new Scene(Add<WorkbenchModel>(car));
		int coins = AppGlobal.self.MyCoin;

		s.bench.gameObject.SendMessage("OnTap", new TapGesture { Selection = wheel });
		World.Frames(40);
		Assert.False(s.bench.model.completedAssemble);
		s.bench.gameObject.SendMessage("OnTap", new TapGesture { Selection = wheel });
		World.Frames(40);
		Assert.False(s.bench.model.completedAssemble);
		s.bench.gameObject.SendMessage("OnTap", new TapGesture { Selection = car.transform.Find("Body").gameObject });
		World.Until(() => s.facebook.activeSelf);
		// A build by hand after the first pays 50, against the auto build's 5.
		Assert.Equal(coins + 50, AppGlobal.self.MyCoin);
		Assert.Equal("50", s.coin.text);
	}

	[Fact]
	public void EscapeAndFocusLossPauseOnlyAnUnfinishedAssembly()
	{
		var s = Mandlgo();
		// The first Escape closes the tutorial, the second pauses, the third resumes.
		Escape();
		Escape();
		Assert.True(s.alert.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Escape();
		Assert.False(s.alert.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		s.AutoAssemble();
		// After the assembly ends, neither Escape nor focus loss shows the alert or stops time.
		Escape();
		AppGlobal.self.gameObject.SendMessage("OnApplicationFocus", false);
		Assert.False(s.alert.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}
}
