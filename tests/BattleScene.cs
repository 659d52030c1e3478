// The maximum and battle scenes' own objects, made by RunScene.Load beside the run's: the maximum challenge
// window and its result window; the battle's room window (tips, then the find and invite buttons), the
// stopwatch, GoogleMultiManager, the home and give-up buttons, and the podium result with its window. The
// mode's result takes the place of the pit-in result as the car's result window. Every car model is filled,
// as the maximum draw and the podium load any of them by path.
using System.Linq;
using UnityEngine;
using static TitleScene;

public partial class RunScene
{
	/// <summary>
	/// Public so the tests can reach the scene's objects; this file sets only the fields of the
	/// mode being loaded.
	/// </summary>
	public GameObject challenge, challengeGiveup, challengeCar, multiWindow, findMatch, invite, leaveRoom, battleHome, battleGiveup, battleResult, resultOk;
	public GameObject[] grades, tips, stands;
	public UILabel stopWatch, resultCoin;

	/// <summary>
	/// Pit-in gets nothing here. Other modes first fill a model for every car index below maxcar
	/// and every grade below MAX_GRADE (3 cars of 2 grades would give 6 CarPrefab calls), then
	/// build one mode's objects. The rig's first child is taken as the camera, so the rig must have
	/// a child.
	/// </summary>
	void ModeObjects(RunMainLogic.RUSH_MODE mode, GameObject ui, GameObject rig)
	{
		if (mode == RunMainLogic.RUSH_MODE.PITIN) return;
		for (int i = 0; i < AppGlobal.self.maxcar; ++i)
			for (int j = 0; j < AppGlobal.self.MAX_GRADE; ++j) CarPrefab(i, j);
		if (mode == RunMainLogic.RUSH_MODE.MAXIMUM) Maximum(ui, rig.transform.GetChild(0).gameObject);
		else Battle(ui);
	}

	void Maximum(GameObject ui, GameObject camera)
	{
		// The half turn about y starts disabled, so the camera does not turn until something
		// enables the tween.
		Add<TweenRotation>(camera, t => { t.enabled = false; t.to = new Vector3(0, 180f, 0); });
		var window = Make("MaximumChallengeWindow", ui);
		challengeGiveup = Make("GiveupButton", window);
		Add<UIButton>(challengeGiveup);
		Add<MenuHomeButtonLogic>(challengeGiveup);
		challengeCar = Add<UISprite>(Make("Car", window)).gameObject;
		// One hidden marker per grade, Grade0 up to Grade(MAX_GRADE - 1), in grade order, so a
		// drawn grade indexes its own marker.
		grades = Enumerable.Range(0, AppGlobal.self.MAX_GRADE).Select(i => Hidden("Grade" + i, window)).ToArray();
		var box = Make("CarBox");
		Add<Renderer>(box);
		Add<MaximumCarDesolve>(box, d => { d.dissolveShader = Shader.Find("Dissolve"); d.dissolvePattern = new Texture2D(1, 1); });
		challenge = Make("ChallengeButton", window);
		Add<UIButton>(challenge);
		Add<MaximumChallengeButtonLogic>(challenge, b => {
			b.objectGiveup = challengeGiveup; b.obectWindow = window; b.objectCarBox = box; b.objectCar = challengeCar;
			b.objectCamera = camera; b.objectLight = Add<Light>(Make("ChallengeLight")).gameObject; b.objectGradeList = grades;
		});

		resultWindow = Hidden("MaximumResultWindow", ui);
		var tween = Add<TweenPosition>(resultWindow, t => t.enabled = false);
		var result = Add<MaximumResultWindowLgoic>(resultWindow, w => {
			// Fields are set by reflection, so each string must be the exact public field name as
			// spelled here; a name with no such field makes GetField return null and SetValue
			// throw.
			foreach (var name in new[] { "lableDistance", "labelBolt", "labelCoin", "labelMyCoin", "labelExp", "labelTotalScore", "labelTotalScoreBest" })
				typeof(MaximumResultWindowLgoic).GetField(name).SetValue(w, Label(name, resultWindow));
			// Here the field is "object" plus the child's name, so "Retry" fills objectRetry.
			foreach (var name in new[] { "BestTag", "Offscreen", "Retry", "Home", "RewardCoin", "Jackpot" })
				typeof(MaximumResultWindowLgoic).GetField("object" + name).SetValue(w, Hidden(name, resultWindow));
			// The coin value label is a child of RewardCoin, not of the window, and is stored as
			// its game object.
			w.objectRewardCoinValue = Label("RewardCoinValue", w.objectRewardCoin).gameObject;
		});
		// OnFinishedAnimation is called by name on the result logic when the window's tween
		// finishes.
		tween.onFinished.Add(new EventDelegate(result, "OnFinishedAnimation"));
	}

	void Battle(GameObject ui)
	{
		multiWindow = Make("GoogleMultiWindow", ui);
		var buttons = Make("ButtonsWindow", multiWindow);
		findMatch = RoomButton<GoogleMultiFindMatch>("FindMatch", buttons);
		invite = RoomButton<GoogleMultiInviteFriends>("InviteFriends", buttons);
		var buttonsLogic = Add<DalligoBattleGoogleMultiWindowButtonsLogic>(buttons, b => b.objectButtonList = new[] { findMatch, invite });
		tips = Enumerable.Range(0, 3).Select(i => Hidden("Tip" + i, multiWindow)).ToArray();
		// Only the third tip's scale tween reports to the buttons logic, so the find and invite
		// buttons are told when that tip finishes its 0.3 s pop-in.
		Add<TweenScale>(tips[2], t => { t.duration = 0.3f; t.onFinished.Add(new EventDelegate(buttonsLogic, "OnFinishedTipActive")); });
		Add<DalligoBattleGoogleMultiWindowTipWindowLogic>(Make("TipWindow", multiWindow), w => w.objecTipsList = tips);
		leaveRoom = Make("LeaveRoom", multiWindow);
		Add<UIButton>(leaveRoom);
		Add<GoogleMultiLeaveRoom>(leaveRoom);
		Add<GoogleMultiManager>(Make("GoogleMultiManager"), m => m.objectMultiWindow = multiWindow);

		var watch = Make("StopWatch", ui);
		// One label serves as both the stopwatch logic's time label and the stopWatch field the
		// tests read.
		Add<DalligoBattleStopWatchLogic>(watch, w => w.labelTime = stopWatch = Label("Time", watch));
		battleHome = Make("BattleHomeButton", ui);
		Add<UIButton>(battleHome);
		Add<DalligoBattleHomeButtonLogic>(battleHome);
		battleGiveup = Make("BattleGiveupButton", ui);
		Add<UIButton>(battleGiveup);
		Add<DalligoBattleGiveupButtonLogic>(battleGiveup);

		battleResult = Hidden("BattleResultWindow", ui);
		resultOk = Make("OkButton", battleResult);
		Add<UIButton>(resultOk);
		Add<DalligoBattleResultOkButtonLogic>(resultOk);
		Add<DalligoBattleResultWindowLogic>(battleResult, w => {
			w.objectWin = Hidden("Win", battleResult); w.objectLose = Hidden("Lose", battleResult); w.objectJackpot = Hidden("Jackpot", battleResult);
			w.objectCoinLable = (resultCoin = Label("Coin", battleResult)).gameObject; w.objectExpLable = Label("Exp", battleResult).gameObject;
		});
		// In battle, resultWindow is the podium camera object; the win or lose window is handed to
		// the camera logic, along with the stopwatch and give-up button it hides.
		resultWindow = Hidden("BattleResultCamera");
		stands = new[] { Make("Stand0", resultWindow), Make("Stand1", resultWindow) };
		// Stand0 sits left, Stand1 right and half a unit higher; the tests find the winner's car
		// under Stand0.
		stands[0].transform.localPosition = new Vector3(-1.5f, 0, 0);
		stands[1].transform.localPosition = new Vector3(1.5f, 0.5f, 0);
		Add<DalligoBattleResultCameraLogic>(resultWindow, c => { c.objectResultWindow = battleResult; c.objectHideList = new[] { watch, battleGiveup }; c.objectStands = stands; });
	}

	// A room button pops in (scale and spring) when the buttons window shows it, then drops its tweens.
	static GameObject RoomButton<T>(string name, GameObject parent) where T : MonoBehaviour
	{
		var button = Hidden(name, parent);
		Add<UIButton>(button);
		var logic = Add<T>(button);
		Add<SpringPosition>(button);
		// The pop-in grows from zero over 0.3 s and then calls OnFinishedScale on the button's
		// logic by name, so each T used here needs that method.
		Add<TweenScale>(button, t => { t.duration = 0.3f; t.from = Vector3.zero; t.onFinished.Add(new EventDelegate(logic, "OnFinishedScale")); });
		return button;
	}
}
