// The Unity player's part for the first scene: it makes the title scene's objects with the values the
// scene holds, as the engine would load them, with blank objects where the scene has art.
using System;
using UnityEngine;

public static class TitleScene
{
	public static GameObject Make(string name, GameObject parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	// Adds a component to an inactive object, sets its inspector values and wakes it, as a scene load does.
	public static T Add<T>(GameObject go, Action<T> inspector = null) where T : Component
	{
		bool active = go.activeSelf;
		go.SetActive(false);
		var c = go.AddComponent<T>();
		inspector?.Invoke(c);
		go.SetActive(active);
		return c;
	}

	// A button: NGUI's UIButton and the game's script that takes its tap.
	static GameObject Button<T>(GameObject go, Action<T> inspector = null) where T : Component
	{
		Add<UIButton>(go);
		Add<T>(go, inspector);
		return go;
	}

	public static GameObject Hidden(string name, GameObject parent = null)
	{
		var go = Make(name, parent);
		go.SetActive(false);
		return go;
	}

	public static Title Load()
	{
		Application.LoadLevel("scene_title");
		Add<AppGlobal>(Make("AppGlobal"), a => { a.myCarID = -1; a.myCarTempID = -1; a.selectModel = -1; });
		Add<Localization>(Make("Localization"));
		Add<SoundLogic>(Make("SoundLogic"));
		Add<FlurryManager>(Make("FlurryManager"));
		Add<GoogleAnalytics>(Make("GoogleAnalytics"));
		Add<GBilling>(Make("GBilling"));
		Add<GoogleManager>(Make("GoogleManager"));
		Add<FacebookManager>(Make("FacebookManager"));
		Add<TransitionManager>(Make("TransitionManager"));

		Add<Renderer>(Make("Plane004-1"));
		Add<Renderer>(Make("Plane009"));
		Add<Renderer>(Make("Plane010"));
		Add<UILabel>(Make("Version Label"), l => l.text = "1.0");

		var ui = Make("UI Root");
		var panel = Add<UIPanel>(Make("Login Panel", ui), p => p.alpha = 0f);
		var waiting = Hidden("Waiting", ui);
		var guest = Make("GuestButton", panel.gameObject);
		var facebook = Make("FacebookButton", panel.gameObject);
		Add<UIButton>(guest);
		Add<UIButton>(facebook);
		Add<TitleGuestButtonLogic>(guest, b => { b.pannel = panel; b.objectFacebookButton = facebook; b.objectWaiting = waiting; });
		Add<TitleFacebookButtonLogic>(facebook, b => { b.pannel = panel; b.objectGuestButton = guest; b.objectWaiting = waiting; });

		var statusWindow = Make("StatusWindow", ui);
		var status = Add<TitleStatusLogic>(statusWindow, s => {
			s.thisGo = statusWindow;
			s.labelStatusBar = Add<UILabel>(Make("StatusLabel", statusWindow));
			s.labelSliderStatus = Add<UILabel>(Make("SliderLabel", statusWindow));
			s.sliderStatusBar = Add<UISlider>(Make("StatusSlider", statusWindow));
		});

		// The exit window's OK and cancel, the Google sign-in offered again after a refusal and the save reset
		// (shown: nothing in the game shows it).
		var exit = Hidden("ExitWindow", ui);
		Button<ChagoExitOk>(Make("Ok", exit));
		Button<ChagoExitCancel>(Make("Cancel", exit), c => c.objectExitPanel = exit);
		var main = Make("main");
		Add<Animation>(main);
		return Add<Title>(main, t => {
			t.statusLogic = status;
			t.objectExit = exit;
			t.objectWaitLabel = Hidden("WaitLabel", ui);
			t.objectGoogleReset = Button<GoogleDataResetLogic>(Make("GoogleReset", ui));
			t.objectGoogleLogin = Button<TitleGoogleLoginButtonLogic>(Hidden("GoogleLogin", ui));
			t.objectWating = waiting;
			t.objectUpdate = Hidden("UpdateWindow", ui);
			t.objectCheckVersion = Hidden("CheckVersion", ui);
		});
	}
}
