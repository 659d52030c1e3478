/*
 * Drives the title scene and what follows it through World: the boot stages and login buttons, the
 * Google, Facebook and guest logins, the Escape exit window in the title and the garage, and saves
 * that must survive a restart. Restart destroys every object but keeps the save folder, so a
 * second boot reads what the first left. Tests step a couple of frames after a change before
 * restarting. The sound tests build SoundLogic alone and read its AudioSources by child index.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TitleScene;

public class TitleTests
{
	static UIButton Button(string name) { return GameObject.Find(name).GetComponent<UIButton>(); }

	// Runs the title scene until the login buttons are shown.
	static Title Boot(Title title)
	{
		World.Until(() => AppGlobal.self.isCompleteLogin && Button("GuestButton").isEnabled);
		return title;
	}

	// The program started again: every object gone (the save folder stays), the title scene loaded anew.
	static Title Restart()
	{
		World.DestroyAll();
		return Load();
	}

	/// <summary>
	/// Unity calls OnApplicationQuit on components when the application quits, and this flag tells
	/// J5 that OK quit.
	/// </summary>
	class QuitProbe : MonoBehaviour
	{
		public bool quit;
		void OnApplicationQuit() { quit = true; }
	}

	[Fact]
	public void J1_BootWalksTheTitleStagesToFinishAndShowsTheLoginButtons()
	{
		World.Fresh();
		var title = Load();
		var stages = new List<TITLE_STATUS>();
		World.Until(() => {
			// A status is added only when it differs from the last one, so stages lists each stage
			// once, in the order seen.
			if (stages.Count == 0 || stages[stages.Count - 1] != AppGlobal.self.CurTitleStatus) stages.Add(AppGlobal.self.CurTitleStatus);
			return AppGlobal.self.isCompleteLogin && Button("GuestButton").isEnabled;
		});
		Assert.Equal(new[] { TITLE_STATUS.NONE, TITLE_STATUS.CHECK_CLOUD_DATA, TITLE_STATUS.COPY_DATA_FROM_CLOUD_TO_SG,
			TITLE_STATUS.LOAD_SG_DATA, TITLE_STATUS.FINISH }, stages);
		Assert.True(AppGlobal.self.isCompleteLogin);
		Assert.True(Button("FacebookButton").isEnabled);
		Assert.True(title.statusLogic.SliderValue >= 0.6f);
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		Assert.Equal(6, AppGlobal.self.carInfo.Length);
	}

	[Fact]
	public void J1_AFailedSignInStillOffersTheButtonsAndTheGoogleLoginTriesAgain()
	{
		World.Fresh();
		var title = Load();
		// Signed out first (the connection state outlives the objects); the player then turns the sign-in down.
		GooglePlayConnection.instance.disconnect();
		World.Until(() => GooglePlayConnection.state == GPConnectionState.STATE_CONNECTING);
		GooglePlayConnection.instance.disconnect();
		World.Until(() => AppGlobal.self.isCompleteLogin && Button("GuestButton").isEnabled);
		// Login still completes, but with FAILED as its status.
		Assert.Equal(TITLE_STATUS.FAILED, AppGlobal.self.CurTitleStatus);
		Assert.True(title.objectGoogleLogin.activeSelf);

		World.Click(title.objectGoogleLogin);
		// The click hides the Google button and starts the sign-in again, which now reaches
		// FINISH.
		Assert.False(title.objectGoogleLogin.activeSelf);
		World.Until(() => AppGlobal.self.CurTitleStatus == TITLE_STATUS.FINISH);
	}

	[Fact]
	public void J2_FacebookLoginLoadsTheModeScene()
	{
		World.Fresh();
		var title = Boot(Load());
		World.Click(GameObject.Find("FacebookButton"));
		World.Until(() => Application.loadedLevelName == "scene_mode");
		Assert.True(FacebookManager.self.IsAuthorized);
		// The title object tests false once the scene change has destroyed it.
		Assert.False(title);
	}

	[Fact]
	public void J2_AnOpenFacebookSessionLogsInAtTheNextBootUntilLoggedOut()
	{
		World.Fresh();
		Boot(Load());
		World.Click(GameObject.Find("FacebookButton"));
		World.Until(() => Application.loadedLevelName == "scene_mode");

		// There is no click this time: the saved Facebook session takes the boot straight to
		// scene_mode.
		Restart();
		World.Until(() => Application.loadedLevelName == "scene_mode");
		Assert.True(FacebookManager.self.IsUserInfoLoaded);

		var label = Add<UILabel>(Make("Label"));
		var logout = Add<FacebookLogoutButtonLogic>(Make("FacebookLogout"), b => b.objectLabel = label.gameObject);
		// The label reads LOGOUT once the button finds the session. Clicking it logs out and shows
		// LOGIN.
		World.Until(() => label.text == "LOGOUT");
		logout.SendMessage("OnClick");
		World.Frames(1);
		Assert.Equal("LOGIN", label.text);
		Boot(Restart());
		Assert.Equal("scene_title", Application.loadedLevelName);
	}

	[Fact]
	public void J3_GuestLoginLoadsTheModeSceneAndDropsTheTitleObjects()
	{
		World.Fresh();
		var title = Boot(Load());
		World.Click(GameObject.Find("GuestButton"));
		World.Until(() => Application.loadedLevelName == "scene_mode");
		Assert.True(AppGlobal.self.guestLogin);
		Assert.False(title);
		// The managers survive the scene change.
		Assert.True(GoogleManager.self && FacebookManager.self && TransitionManager.Instance);
	}

	[Fact]
	public void J4_GoogleDataResetDeletesTheStoredSave()
	{
		World.Fresh();
		var title = Boot(Load());
		// 500 coins are saved, then the reset deletes the save, so the next boot starts at 0.
		AppGlobal.self.MyCoin = 500;
		World.Frames(2);
		World.Click(title.objectGoogleReset);
		World.Frames(2);
		Boot(Restart());
		Assert.Equal(0, AppGlobal.self.MyCoin);
	}

	[Fact]
	public void J4_LogoutAndLoginAgainKeepWhatWasPlayedMeanwhile()
	{
		World.Fresh();
		Boot(Load());
		var label = Add<UILabel>(Make("Label"));
		var button = Add<GoogleLogoutButtonLogic>(Make("GoogleLogout"), b => b.objectLabel = label.gameObject);
		World.Frames(1);
		Assert.Equal("LOGOUT", label.text);

		// The first click signs out. Coins set while signed out are kept through the login that
		// follows and through the restart.
		button.SendMessage("OnClick");
		World.Frames(1);
		Assert.Equal("LOGIN", label.text);
		AppGlobal.self.MyCoin = 900;

		button.SendMessage("OnClick");
		World.Until(() => label.text == "LOGOUT" && AppGlobal.self.CurTitleStatus == TITLE_STATUS.FINISH);
		World.Frames(2);
		Boot(Restart());
		Assert.Equal(900, AppGlobal.self.MyCoin);
	}

	[Fact]
	public void J5_EscapeAfterLoginTogglesTheExitWindowWhoseOkQuits()
	{
		World.Fresh();
		var title = Boot(Load());
		var probe = Add<QuitProbe>(Make("Probe"));
		var ok = title.objectExit.transform.Find("Ok").gameObject;
		// An Escape this early does nothing. After 400 frames a press opens the exit window, and a
		// second press closes it.
		Application.Step(0.025f, KeyCode.Escape);
		Assert.False(title.objectExit.activeSelf);

		World.Frames(400);
		Application.Step(0.025f, KeyCode.Escape);
		Assert.True(title.objectExit.activeSelf);
		Application.Step(0.025f, KeyCode.Escape);
		Assert.False(title.objectExit.activeSelf);
		Application.Step(0.025f, KeyCode.Escape);
		World.Click(title.objectExit.transform.Find("Cancel").gameObject);
		Assert.False(title.objectExit.activeSelf);

		Application.Step(0.025f, KeyCode.Escape);
		World.Click(ok);
		Assert.True(probe.quit);
		// OK disables itself after quitting.
		Assert.False(ok.GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void J5_GarageEscapeClosesThePopupFirstThenShowsTheExitPanel()
	{
		World.Fresh();
		var exit = Hidden("ExitPanel");
		var input = Add<ChagoInputManager>(Make("Input"), m => m.objectExitPanel = exit);
		var window = Hidden("EnchantWindow");
		Add<EnchantExit>(Make("EnchantExit", window), e => e.objectEnchantWindow = window);
		var cancel = Add<ChagoExitCancel>(Make("Cancel", exit), c => c.objectExitPanel = exit);
		window.SetActive(true);

		// The first Escape closes the open enchant window and leaves the exit panel hidden; only
		// the next press opens the panel.
		Application.Step(0.025f, KeyCode.Escape);
		Assert.False(window.activeSelf);
		Assert.False(exit.activeSelf);
		Application.Step(0.025f, KeyCode.Escape);
		Assert.True(exit.activeSelf);
		World.Click(cancel.gameObject);
		Assert.False(exit.activeSelf);
		// Two presses open the panel and then close it again.
		Application.Step(0.025f, KeyCode.Escape);
		Application.Step(0.025f, KeyCode.Escape);
		Assert.False(exit.activeSelf);
	}

	[Fact]
	public void J6_CoinsAndGemsSetInOneBootAreThereAfterTheNext()
	{
		World.Fresh();
		Boot(Load());
		AppGlobal.self.myCar[1].grade = 2;
		AppGlobal.self.MissionNumber = 4;
		AppGlobal.self.MyGem = 7;
		AppGlobal.self.MyCoin = 1234;
		World.Frames(2);
		Boot(Restart());
		Assert.Equal(1234, AppGlobal.self.MyCoin);
		Assert.Equal(7, AppGlobal.self.MyGem);
		Assert.Equal(2, AppGlobal.self.myCar[1].grade);
		Assert.Equal(4, AppGlobal.self.MissionNumber);
	}

	[Fact]
	public void J6_ChangesBeforeTheSaveIsReadDoNotOverwriteIt()
	{
		World.Fresh();
		Boot(Load());
		AppGlobal.self.MyCoin = 300;
		World.Frames(2);
		Restart();
		// 5 is set before the save has been read, and reading it puts back the 300 saved before
		// the restart.
		AppGlobal.self.MyCoin = 5;
		World.Until(() => AppGlobal.self.isCompleteLogin);
		Assert.Equal(300, AppGlobal.self.MyCoin);
	}

	[Fact]
	public void J6_TestSavedGamesButtonsReportIntoTheBoard_AndACloudSaveIsCopiedAtTheNextBoot()
	{
		World.Fresh();
		Boot(Load());
		var board = Add<UILabel>(Make("Board"));
		var panel = Add<TestSavedGames>(Make("TestSavedGames"), p => p.labelBoard = board);
		// Each pair is a TestSavedGames method and text the board must hold after it runs. The
		// cloud save left at the end holds 530 coins, which the next boot copies in.
		foreach (var (method, report) in new[] {
			("BtnSaveSG", "Call ActionGameSaveResult"), ("BtnAllLoadSG", "Title : SLOT_0"), ("BtnLoadSG", "_coin : 530"),
			("BtnDeleteSG", "SnapshotId : SLOT_0"), ("BtnLoadSG", "isSuccess : False"), ("BtnSaveCloud", "Call OnStateUpdated"),
			("BtnLoadCloud", "_coin : 530"), ("BtnDeleteCloud", "Call OnStateDeleted"), ("BtnSaveCloud", "isSuccess : True") }) {
			// Each method gets its own button, whose onClick calls it by name through an
			// EventDelegate.
			World.Click(Add<UIButton>(Make(method), b => b.onClick.Add(new EventDelegate(panel, method))).gameObject);
			World.Frames(2);
			Assert.Contains(report, board.text);
		}
		Boot(Restart());
		Assert.Equal(530, AppGlobal.self.MyCoin);
	}

	[Fact]
	public void J7_ButtonsAndSceneMusicPlayTheirClipsOnTheirSources()
	{
		World.Fresh();
		Add<Localization>(Make("Localization"));
		Add<SoundLogic>(Make("SoundLogic"));
		Add<SoundPlayOneShot>(Make("Music"), s => { s.isBGM = true; s.audioIndexForData = (int)SoundLogic.AUDIOBGM.CHAGO; });
		var button = Add<SoundPlayOneShot>(Make("Button"), s => { s.audioKindForData = SoundLogic.AUDIOKIND.AUDIOFX; s.audioIndexForData = (int)SoundLogic.AUDIOFX.BTN; });
		World.Frames(1);
		button.SendMessage("OnPress", true);
		// Sources are in child order: 0 plays the looping music and 1 the effects.
		var sources = SoundLogic.self.GetComponentsInChildren<AudioSource>();
		Assert.Equal("chago_bgm", sources[0].clip.name);
		Assert.True(sources[0].isPlaying && sources[0].loop);
		Assert.Equal("common_btn", sources[1].clip.name);
		Assert.True(sources[1].isPlaying);
	}

	[Fact]
	public void J7_LoopsStopOnRequestResetKeepsTheMusicAndEnglishSkipsVoices()
	{
		World.Fresh();
		Add<Localization>(Make("Localization"));
		var sound = Add<SoundLogic>(Make("SoundLogic"));
		World.Frames(1);
		var sources = sound.GetComponentsInChildren<AudioSource>();
		// Sources are taken by child index: 0 music, 1 effects, 2 the car's run sound and 11 the
		// title sounds.
		AudioSource bgm = sources[0], fx = sources[1], run = sources[2], title = sources[11];

		// ELECTRIC loops. Stopping by another clip's name leaves it playing, and Stop ends it.
		sound.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.ELECTRIC);
		Assert.True(fx.loop);
		sound.StopByClip(SoundLogic.AUDIOKIND.AUDIOFX, "common_tap");
		Assert.True(fx.isPlaying);
		sound.Stop(SoundLogic.AUDIOKIND.AUDIOFX);
		Assert.False(fx.isPlaying);

		sound.PlayBGM(SoundLogic.AUDIOBGM.DALLIGO);
		sound.Play(SoundLogic.AUDIOKIND.AUDIORUN, (int)SoundLogic.AUDIOCAR.RUN);
		// ResetAll stops the run loop but keeps the music playing.
		sound.ResetAll();
		Assert.False(run.isPlaying);
		Assert.Equal("dalligo_bgm", bgm.clip.name);
		Assert.True(bgm.isPlaying);

		sound.Play(SoundLogic.AUDIOKIND.AUDIOTITLE, (int)SoundLogic.AUDIOTITLE.CAR);
		// The VOICE request leaves the title source on title_car.
		sound.Play(SoundLogic.AUDIOKIND.AUDIOTITLE, (int)SoundLogic.AUDIOTITLE.VOICE);
		Assert.Equal("title_car", title.clip.name);
	}
}
