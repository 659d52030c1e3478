// The Unity player's part for the run scenes (scene_dalligo; by mode also the maximum and battle runs): it
// makes the scene's objects with their inspector values and references, and gives the blank prefab assets
// the run uses (items, road pieces, their waypoint paths, the car, effects) only what the code reads of
// them: names, the layer, components and child points. The road's paths and the car are loaded by
// Resources path only, so those assets are the ones Resources.Load hands out; the other prefabs are
// inspector references to blank assets as well.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static TitleScene;

public partial class RunScene
{
	/// <summary>
	/// The objects a test drives the run through, set by Load; Drive and Ahead read car,
	/// eventWindow, lButton, rButton, accel and brake.
	/// </summary>
	public RunMainLogic main;
	public RunTrackLogic track;
	public RunCarLogic car;
	public DallatraMove move;
	public SmoothFollow follow;
	public InputManager input;
	public GameObject askWindow, buttonControll, askOk, readyWindow, readyOk, lButton, rButton, boosterButton, startBooster, shieldButton, klaxonButton;
	public GameObject pauseButton, giveup, home, continueWindow, continueButton, continueGiveup, resultWindow, pitMachine, pitStop, accel, brake, missionSuccess;
	/// <summary>
	/// One difficulty button per level 0 to 3, and the pit machine's three reel slots.
	/// </summary>
	public GameObject[] difficulty = new GameObject[4];
	public GameObject[] slots = new GameObject[3];
	public UISlider battery, tire, booster;
	public UILabel coinLabel, bestLabel;
	public DalligoEventWindowLogic eventWindow;
	public ShakeCamera shake;

	/// <summary>
	/// Prefabs that Asset has already given their parts; being static, it outlives each RunScene,
	/// so an asset is filled once however often Load runs, and it compares by reference rather than
	/// by the objects' own Equals.
	/// </summary>
	static readonly HashSet<GameObject> filled = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);

	// Boots the title (AppGlobal and the services wake and log in), lets the test set the save's state,
	// then loads the run's scene. A returning player has seen the controller question and the tutorial.
	public static void Boot(bool returning, Action<AppGlobal> save = null)
	{
		// Boot only prepares the save; Load must follow to build the run.
		World.Fresh();
		World.Boot();
		// A returning player: the controller question answered with type 1 and the tutorial at
		// step 6, written both to the preferences and to AppGlobal.
		if (returning) {
			PlayerPrefs.SetInt("PlayAskController", 1);
			PlayerPrefs.SetInt("PlayControllerType", 1);
			AppGlobal.self.controllerType = 1;
			AppGlobal.self.TutorialStep = 6;
		}
		// The callback runs after the boot and the returning defaults, so what it sets wins.
		save?.Invoke(AppGlobal.self);
	}

	public static RunScene Load(RunMainLogic.RUSH_MODE mode = RunMainLogic.RUSH_MODE.PITIN)
	{
		// MAXIMUM and BATTLE have their own levels; PITIN and any other mode load scene_dalligo.
		Application.LoadLevel(mode == RunMainLogic.RUSH_MODE.MAXIMUM ? "scene_dalligo_maximum" : mode == RunMainLogic.RUSH_MODE.BATTLE ? "scene_dalligo_battle" : "scene_dalligo");
		var s = new RunScene();
		RenderSettings.ambientLight = new Color(0.5f, 0.5f, 0.5f);
		foreach (var name in new[] { "Main Light", "PitButton Light" }) Add<Light>(Make(name));
		foreach (var name in new[] { "Lens Light", "Snowfall", "MagneticPoint" }) Make(name);
		Add<GBilling>(Make("GBilling")); // the scene's own store client: the title's is not kept across loads

		// The car: the lanes are pivots 0.9 apart; the model and the ray ahead ride on the controller, which
		// changes pivot; the camera's mount (shaken by its parent) and aim ride with the car.
		var runCar = Hidden("RunCar");
		// Left and right pivots sit 0.9 either side of the centre; the controller starts on the
		// centre pivot, which Lane reads as lane 0.
		var pivotL = Make("PivotL", runCar); pivotL.transform.localPosition = new Vector3(-0.9f, 0, 0);
		var pivotC = Make("PivotC", runCar);
		var pivotR = Make("PivotR", runCar); pivotR.transform.localPosition = new Vector3(0.9f, 0, 0);
		var controller = Make("Controller", pivotC);
		// The ray starts 0.2 up, the height of the triggers and tile points laid on the road
		// pieces.
		var raycaster = Make("Raycaster", controller); raycaster.transform.localPosition = new Vector3(0, 0.2f, 0);
		Make("Hinge", runCar);
		var mountParent = Make("CameraPositionParent", runCar);
		s.shake = Add<ShakeCamera>(mountParent);
		// The camera mount sits 2 up and 4 behind; the aim point 0.5 up and 2 ahead.
		var mount = Make("CameraPosition", mountParent); mount.transform.localPosition = new Vector3(0, 2f, -4f);
		Add<CameraPositionLogic>(mount);
		var aim = Make("CameraTarget", runCar); aim.transform.localPosition = new Vector3(0, 0.5f, 2f);
		var target = Add<CameraTargetLogic>(aim);

		var rig = MakeCameraRig(aim.transform, mount.transform, out s.follow);
		// GetChild(0) is the Main Camera, the only child MakeCameraRig gives the rig; the effect
		// holder and CameraEffectLogic go on it.
		var effects = Make("CameraEffect", rig.transform.GetChild(0).gameObject);
		Add<CameraEffectLogic>(rig.transform.GetChild(0).gameObject, c => {
			c.transformCameraEffect = effects.transform;
			c.prefabEruptionCloud = Asset("Dalligo/Effect/EruptionCloud");
			// Of the camera effects only the wind gets a part, a ParticleSystem.
			c.prefabWind = Asset("Dalligo/Effect/Wind", go => Add<ParticleSystem>(go));
			c.prefabStars = Asset("Dalligo/Effect/Stars");
		});

		var ui = Make("UI Root");
		var steeringWindow = Make("SteeringWindow", ui);
		Add<UIPanel>(steeringWindow);
		var steering = Make("Steering", steeringWindow);
		// Tweens are added disabled, here and below, so they play only when a script turns them
		// on.
		Add<TweenPosition>(steering, t => t.enabled = false);
		Add<SteeringWindowLogic>(steering);
		var speed = Add<SpeedWindowLogic>(Make("SpeedWindow", ui), w => w.labelVelocity = Label("Velocity", w.gameObject));
		var warnings = Make("WarnningPanel", ui);
		Add<WarnningPanelManagerLogic>(warnings, w => w.objectList = new[] { Hidden("TireWarnning", warnings), Hidden("MotorWarnning", warnings), Hidden("BatteryWarnning", warnings) });
		// Gauge builds each window with a slider at 0 and a warning sprite; the battery and tire
		// sliders are kept on the scene, the motor's is dropped.
		var batteryWindow = Gauge<BatteryGuageWindowLogic>("BatteryGuageWindow", ui, out s.battery, (w, sl, sp) => { w.slider = sl; w.spriteWarnning = sp; });
		var motorWindow = Gauge<MotorGuageWindowLogic>("MotorGuageWindow", ui, out _, (w, sl, sp) => { w.slider = sl; w.spriteWarnning = sp; });
		var tireWindow = Gauge<TireGuageWindowLogic>("TireGuageWindow", ui, out s.tire, (w, sl, sp) => { w.slider = sl; w.spriteWarnning = sp; });
		var boosterWindow = Make("BoosterGuageWindow", ui);
		// The booster slider starts half full, unlike the gauges at 0.
		s.booster = Add<UISlider>(Make("Slider", boosterWindow), sl => sl.value = 0.5f);
		var boosterGauge = Add<BoosterGuageWindowLogic>(boosterWindow, w => w.slider = s.booster);
		s.boosterButton = Make("BoosterButton", ui);
		Add<UIImageButton>(s.boosterButton);
		var boosterLogic = Add<BoosterButtonLogic>(s.boosterButton, b => { b.boosterGuageWindowLogic = boosterGauge; b.slider = s.booster; b.objectAlert1 = Hidden("BoosterAlert1", ui); b.objectAlert2 = Hidden("BoosterAlert2", ui); });
		// Changes to the booster slider call BoosterButtonLogic.OnValueChange, bound by method
		// name.
		s.booster.onChange.Add(new EventDelegate(boosterLogic, "OnValueChange"));
		var coinWindow = Make("CoinGuageWindow", ui);
		s.coinLabel = Label("Coin", coinWindow);
		var coin = Add<CoinGuageWindowLogic>(coinWindow, w => { w.labelCoin = s.coinLabel; w.labelMultifly = Label("Multifly", coinWindow); });
		var scoreWindow = Make("ScoreWindow", ui);
		var score = Add<ScoreWindowLogic>(scoreWindow, w => { w.objectMultiply = Make("Multiply", scoreWindow); w.objectMultipleValue = Label("MultipleValue", scoreWindow).gameObject; w.scoreLabel = Label("Score", scoreWindow); w.spriteScoreBase = Add<UISprite>(Make("ScoreBase", scoreWindow)); });
		var map = Make("MapWindow", ui);
		// The map's progress slider starts at 0.
		Add<MapWindowLogic>(map, w => w.slider = Add<UISlider>(Make("Slider", map), sl => sl.value = 0f));
		var hudBooster = Add<HudBTMLogic>(Make("HudBooster", ui));
		// The score HUD's label is made hidden.
		var hudScore = Add<HudBTMLogic2>(Make("HudScore", ui), h => h.hudObject = Add<UILabel>(Hidden("HudScoreLabel", ui)).gameObject);

		// The item buttons and the horn, which an event hides for its own buttons.
		var shieldWindow = Make("ShieldWindow", ui);
		s.shieldButton = Make("ShieldButton", shieldWindow);
		// Each item window has its own Count label.
		Add<DalligoShieldButtonLogic>(s.shieldButton, b => b.objectLabel = Label("Count", shieldWindow).gameObject);
		var sboosterWindow = Make("SBoosterWindow", ui);
		Add<DalligoSBoosterButtonLogic>(Make("SBoosterButton", sboosterWindow), b => b.objectLabel = Label("Count", sboosterWindow).gameObject);
		var startBoosterWindow = Make("StartBoosterWindow", ui);
		Add<StartBoosterWindow>(startBoosterWindow);
		s.startBooster = Make("StartBoosterButton", startBoosterWindow);
		Add<StartBoosterButton>(s.startBooster);
		var klaxonWindow = Make("KlaxonWindow", ui);
		// The horn's alert starts hidden with both of its tweens off.
		var klaxonAlert = Hidden("KlaxonAlert", klaxonWindow);
		Add<TweenPosition>(klaxonAlert, t => t.enabled = false);
		Add<TweenColor>(klaxonAlert, t => t.enabled = false);
		Add<KlaxonAlertLogic>(klaxonAlert);
		s.klaxonButton = Make("KlaxonButton", klaxonWindow);
		Add<UIButton>(s.klaxonButton);
		Add<KlaxonButtonLogic>(s.klaxonButton, b => { b.progressBar = Add<UIProgressBar>(Make("Progress", klaxonWindow)); b.spriteAlarm = Add<UISprite>(Hidden("Alarm", klaxonWindow)); b.objectAlert = klaxonAlert; });

		// The drift and hill events: accel and brake buttons, the event score and its flights to the HUD.
		var eventWindow = Make("DalligoEventWindow", ui);
		Add<TweenPosition>(eventWindow, t => t.enabled = false);
		// The event buttons start hidden; both the event window and the tooltip window hold them.
		s.accel = Hidden("AccelButton", eventWindow);
		Add<UIImageButton>(s.accel);
		Add<DalligoEventAccelButtonLogic>(s.accel, b => b.objectAllert = Hidden("AccelAlert", eventWindow));
		s.brake = Hidden("BreakButton", eventWindow);
		Add<UIImageButton>(s.brake);
		Add<DalligoEventBreakButtonLogic>(s.brake, b => b.objectAllert = Hidden("BreakAlert", eventWindow));
		var bestEnter = Hidden("BestEnter", eventWindow);
		s.eventWindow = Add<DalligoEventWindowLogic>(eventWindow, w => {
			w.objectBreak = s.brake; w.objectAccel = s.accel; w.objectBestEnter = bestEnter;
			w.objectScore = Add<UILabel>(Hidden("EventScore", eventWindow)).gameObject;
			w.objectBestEnterScore = Label("BestEnterScore", bestEnter).gameObject;
			w.objectCameraShake = mountParent; w.objectShield = shieldWindow; w.objectKlaxon = klaxonWindow;
			// Two separate HUD flights, one for the event score and one for the best-enter score.
			w.hudScoreLogic = Add<HudBTMLogic3>(Make("HudEventScore", ui));
			w.hudBestEnterScoreLogic = Add<HudBTMLogic3>(Make("HudBestEnterScore", ui));
		});
		var missionWindow = Make("DalligoMissionWindow", ui);
		s.missionSuccess = Hidden("MissionSucess", ui);
		Add<DalligoMissionWindowLogic>(missionWindow, w => {
			// Nine mission objects, Mission0 to Mission8, all hidden.
			w.objectMissionList = Enumerable.Range(0, 9).Select(i => Hidden("Mission" + i, missionWindow)).ToArray();
			w.objectMissionSucesss = s.missionSuccess;
		});
		Add<DalligoTooltipWindowLogic>(Make("DalligoTooltipWindow", ui), w => {
			w.objectSwipeTip0 = Add<UILabel>(Hidden("SwipeTip0", ui)).gameObject;
			w.objectSwipeTip1 = Add<UILabel>(Hidden("SwipeTip1", ui)).gameObject;
			w.objectPitmachineTip = Hidden("PitmachineTip", ui);
			w.objectAccel = s.accel; w.objectBreak = s.brake;
		});

		s.lButton = Make("LButton", ui);
		Add<DalligoLButtonLogic>(s.lButton);
		s.rButton = Make("RButton", ui);
		Add<DalligoRButtonLogic>(s.rButton);

		// Pause menu, continue offer and the result.
		var menu = Hidden("MenuWindow", ui);
		s.pauseButton = Make("PauseButton", ui);
		Add<PauseButtonLogic>(s.pauseButton, b => b.menuWindow = menu);
		// Resume is given the pause button, not the menu.
		Add<DalligoResumeButtonLogic>(Make("ResumeButton", menu), b => b.pauseButton = s.pauseButton);
		s.giveup = Make("GiveupButton", menu);
		s.home = Make("HomeButton", menu);
		Add<UIButton>(s.home);
		s.continueWindow = Hidden("ContinuePlayWindow", ui);
		var continueLogic = Add<ContinuePlayWindowLogic>(s.continueWindow, w => {
			w.objectMyGem = Label("MyGem", s.continueWindow).gameObject;
			w.objectCostGem = Label("CostGem", s.continueWindow).gameObject;
			w.objectTimer = Add<UISlider>(Make("Timer", s.continueWindow)).gameObject;
		});
		s.continueButton = Make("ContinueButton", s.continueWindow);
		// The continue window's buttons call its OnClickContinuePlay and OnClickGiveUpPlay by
		// name.
		Add<UIButton>(s.continueButton, b => b.onClick.Add(new EventDelegate(continueLogic, "OnClickContinuePlay")));
		s.continueGiveup = Make("GiveupButton", s.continueWindow);
		Add<UIButton>(s.continueGiveup, b => b.onClick.Add(new EventDelegate(continueLogic, "OnClickGiveUpPlay")));
		s.resultWindow = Hidden("DalligoResultWindow", ui);
		var retry = Make("RetryButton", s.resultWindow);
		var resultHome = Make("HomeButton", s.resultWindow);
		Add<UIButton>(retry);
		Add<UIButton>(resultHome);
		Add<ResultRetryButtonLogic>(retry, b => b.objectExit = resultHome);
		// Retry and the result's home button each hold the other; this home has its own hidden
		// Alert, separate from the pause menu's.
		Add<MenuHomeButtonLogic>(resultHome, b => { b.objectRetry = retry; b.alertWindow = Hidden("Alert", ui); });
		var tween = Add<TweenPosition>(s.resultWindow, t => t.enabled = false);
		var result = Add<DalligoResultWindowLogic>(s.resultWindow, w => {
			w.lableDistance = Label("Distance", s.resultWindow); w.labelBolt = Label("Bolt", s.resultWindow);
			w.labelCoin = Label("Coin", s.resultWindow); w.labelMyCoin = Label("MyCoin", s.resultWindow);
			w.labelExp = Label("Exp", s.resultWindow); w.labelTotalScore = Label("TotalScore", s.resultWindow);
			// The best total's label is also kept on the scene as bestLabel.
			w.labelTotalScoreBest = s.bestLabel = Label("TotalScoreBest", s.resultWindow);
			w.objectRetry = retry; w.objectHome = resultHome;
			// Each name goes through reflection into the public field "object" + name; a name
			// without such a field makes GetField return null and SetValue throw.
			foreach (var name in new[] { "BestTag", "Offscreen", "RateGame", "RateDesc", "LikeGame", "LikeDesc", "Jackpot" })
				typeof(DalligoResultWindowLogic).GetField("object" + name).SetValue(w, Hidden(name, s.resultWindow));
		});
		// The result window's tween calls OnFinishedAnimation when it ends.
		tween.onFinished.Add(new EventDelegate(result, "OnFinishedAnimation"));
		s.ModeObjects(mode, ui, rig);

		// The pit machine: three reels and the stop button (Object001, on the roulette layer 12).
		s.pitMachine = Hidden("PitMachine");
		Add<Animation>(s.pitMachine);
		Add<DallatraUIButtonPlayAnimation>(s.pitMachine);
		var body = Make("Body", s.pitMachine);
		Add<Animation>(body);
		// Each reel holds a slot with an Animation; the slots go both to the scene and to the
		// machine's slotList.
		for (int i = 0; i < 3; ++i) Add<Animation>(s.slots[i] = Make("Slot" + i, Make("Reel" + i, s.pitMachine)));
		s.pitStop = Make("Object001", s.pitMachine);
		s.pitStop.layer = 12;
		Add<PitMachineLogic>(s.pitMachine, p => {
			p.steeringWindow = steeringWindow; p.objectBody = body; p.slotList = s.slots;
			p.objectTipButton = Hidden("PitmachineTipButton", ui); p.objectJackpot = Hidden("PitJackpot", ui);
			p.prefabRulletEffect = Asset("Dalligo/Effect/RulletEffect");
		});

		// The first run's question, the controller; a later run's, the difficulty.
		s.askWindow = Hidden("AskControllerWindow", ui);
		var selectButton = Make("SelectButton", s.askWindow);
		var selectSwipe = Make("SelectSwipe", s.askWindow);
		s.buttonControll = Make("ButtonControll", s.askWindow);
		// Both controller buttons get the same select marks and lane buttons.
		Add<ButtonControllButonLogic>(s.buttonControll, b => { b.objectSelectButton = selectButton; b.objectSelectSwipe = selectSwipe; b.objectLButton = s.lButton; b.objectRButton = s.rButton; });
		Add<SwipeControllButtonLogic>(Make("SwipeControll", s.askWindow), b => { b.objectSelectButton = selectButton; b.objectSelectSwipe = selectSwipe; b.objectLButton = s.lButton; b.objectRButton = s.rButton; });
		var ready = s.readyWindow = Hidden("PitinReadyWindow", ui);
		Add<PitinReadyWindowLogic>(ready);
		s.readyOk = Make("OkButton", ready);
		Add<UIButton>(s.readyOk);
		Add<PitinReadyWindowOkButtonLogic>(s.readyOk);
		// All four labels, marks and alerts are made before any difficulty logic is added, because
		// each button's callback reads the other three.
		var descs = new UILabel[4]; var selects = new GameObject[4]; var alerts = new GameObject[4];
		for (int i = 0; i < 4; ++i) {
			s.difficulty[i] = Make("Difficult" + i, ready);
			Add<UIButton>(s.difficulty[i]);
			descs[i] = Label("Desc" + i, ready);
			selects[i] = Make("Select" + i, ready);
			alerts[i] = Label("Alert" + i, ready).gameObject;
		}
		for (int i = 0; i < 4; ++i) {
			// d copies i because a for loop's variable is shared by every lambda made in it; the
			// copy keeps each button on its own index even if its callback runs after the loop.
			int d = i;
			Add<PitinReadyWindowDifficultLogic>(s.difficulty[d], b => {
				b.difficult = d; b.objectDesc = descs[d].gameObject; b.objectSelect = selects[d]; b.objectAlerts = alerts;
				// The others lists leave out the button's own index: for button 1 they hold 0, 2
				// and 3; the alerts go to each button whole.
				b.objectOthersButton = s.difficulty.Where((_, j) => j != d).ToArray();
				b.objectOthersDesc = descs.Where((_, j) => j != d).Select(l => l.gameObject).ToArray();
				b.objectOthersSelect = selects.Where((_, j) => j != d).ToArray();
			});
		}
		s.askOk = Make("AskControllerOk", s.askWindow);
		Add<UIButton>(s.askOk);
		// OK closes the question window and opens the ready window.
		Add<AskControllerOkButtonLogic>(s.askOk, b => { b.parentWindow = s.askWindow; b.objectPintinReadyWindow = ready; });

		s.car = Add<RunCarLogic>(runCar, c => {
			c.speedWindowLogic = speed; c.batteryGuageWindowLogic = batteryWindow; c.motorGuageWindowLogic = motorWindow;
			c.tireGuageWindowLogic = tireWindow; c.boosterGuageWindowLogic = boosterGauge; c.coinGuageWindowLogic = coin;
			c.scoreWindowLogic = score; c.cameraTargetLogic = target; c.hudBoosterLogic = hudBooster; c.hudScoreLogic = hudScore;
			c.pivotL = pivotL.transform; c.pivotC = pivotC.transform; c.pivotR = pivotR.transform;
			c.normalTracker = Make("NormalTracker", runCar).transform; c.raycaster = raycaster.transform; c.controller = controller.transform;
			// The result window and the shaken mount parent also go to the car.
			c.objectDalligoResultWindow = s.resultWindow; c.cameraPosition = mountParent;
			c.prefabTrapBreak = Asset("Dalligo/Effect/TrapBreak");
			c.prefabEventBreak = Asset("Dalligo/Effect/EventBreak");
			c.prefabEventBreak2 = Asset("Dalligo/Effect/EventBreak2");
			c.prefabEventBreak3 = Asset("Dalligo/Effect/EventBreak3");
		});
		s.move = Add<DallatraMove>(runCar);
		// The model is loaded for the current car and its last selected model: car 1 with model 2
		// gives "Dalligo/Car/car12".
		CarPrefab(AppGlobal.self.myCarID, AppGlobal.self.selectModelLast);

		s.track = Add<RunTrackLogic>(Make("RunTrack"), t => {
			t.carLogic = s.car;
			// Clones of road pieces and of items go under two hidden parents.
			t.parentCloneTrack = Hidden("CloneTrack").transform;
			t.parentCloneItem = Hidden("CloneItem").transform;
			t.prefabBolt = new[] { Item("Bolt0"), Item("Bolt1"), Item("Bolt2") };
			t.prefabBattery = Item("Battery"); t.prefabWing = Item("Wing"); t.prefabBomb = Item("Bomb"); t.prefabCloud = Item("Cloud");
			t.prefabTire = Item("Tire"); t.prefabMotor = Item("Motor"); t.prefabCoin0 = Item("Coin0"); t.prefabBus = Item("Bus");
			// Traps 2 to 5 use the signal prefabs' own names.
			t.prefabTrap0 = Item("Trap0"); t.prefabTrap1 = Item("Trap1"); t.prefabTrap2 = Item("item_signal01a");
			t.prefabTrap3 = Item("item_signal01c"); t.prefabTrap4 = Item("item_signal01d"); t.prefabTrap5 = Item("item_signal02b");
			t.prefabSpecialTiles = new[] { Item("special_tile0"), Item("special_tile1") };
			t.prefabXBattery2L = Item("XBattery2L"); t.prefabXBattery2R = Item("XBattery2R");
			t.prefabXBatteryMoveC = Item("XBatteryMoveC"); t.prefabXBatteryMoveL = Item("XBatteryMoveL"); t.prefabXBatteryMoveR = Item("XBatteryMoveR");
			// Pieces gives three model sets of a piece, Piece gives one; Start and the N0 pieces
			// carry no event.
			t.prefabTrackStart = Pieces("TrackStart", null);
			t.prefabTrackStartTutorial = Piece("TrackStartTutorial", null);
			t.prefabTrackE0Tutorial = Piece("TrackE0Tutorial", null);
			t.prefabTrackPitin = Piece("TrackPitin", go => {
				// Driving forward from z -175 the car meets PitinReady at -150, Pitin at -120 and
				// TunnelOut at -60.
				Trigger(go, "PitinReady", -150f); Trigger(go, "Pitin", -120f); Trigger(go, "TunnelOut", -60f);
				Make("CameraPivot", go).transform.localPosition = new Vector3(4f, 3f, -110f);
			});
			t.prefabTrackN00 = Pieces("TrackN00", null); t.prefabTrackN01 = Pieces("TrackN01", null);
			// The hill and drift pieces carry their event's triggers and tile points.
			t.prefabTrackN10 = Pieces("TrackN10", "HillUp"); t.prefabTrackN11 = Pieces("TrackN11", "HillUp");
			t.prefabTrackN20 = Pieces("TrackN20", "HillDown"); t.prefabTrackN21 = Pieces("TrackN21", "HillDown");
			t.prefabTrackE00 = Pieces("TrackE00", "DriftRight"); t.prefabTrackE01 = Pieces("TrackE01", "DriftRight");
			t.prefabTrackW00 = Pieces("TrackW00", "DriftLeft"); t.prefabTrackW01 = Pieces("TrackW01", "DriftLeft");
		});
		// Fills the waypoint path assets that the road loads by path.
		Paths();

		s.main = Add<RunMainLogic>(Make("RunMain"), m => {
			m.mode = mode; m.carLogic = s.car; m.objectContinuePlay = s.continueWindow; m.pauseButton = s.pauseButton;
			m.pitMachine = s.pitMachine; m.objectAskController = s.askWindow; m.objectPintinReadyWindow = ready;
			m.objectBoostLabel = Add<UILabel>(Hidden("BoostLabel", ui)).gameObject;
			// The countdown effect gets an Animation and sits 2 up and 5 ahead.
			m.prefabCount = Asset("Dalligo/Effect/Count", go => { Add<Animation>(go); go.transform.localPosition = new Vector3(0, 2f, 5f); });
		});
		// Give up reaches the run through the main logic and closes the pause menu.
		Add<DalligoGiveupButtonLogic>(s.giveup, b => { b.mainLogic = s.main; b.parentWindow = menu; });
		Add<MenuHomeButtonLogic>(s.home, b => b.alertWindow = Hidden("Alert", ui));
		s.input = Add<InputManager>(Make("InputManager"), i => {
			i.carLogic = s.car; i.boosterButton = s.boosterButton; i.pauseButton = s.pauseButton; i.pitMachine = s.pitMachine;
			// The UI camera lives under the UI root.
			i.shieldButton = s.shieldButton; i.klaxonButton = s.klaxonButton; i.UICamera = Add<Camera>(Make("UICamera", ui));
		});
		// RunCar was made hidden and is turned on only now, after every reference is set, so its
		// components wake with all of them in place.
		runCar.SetActive(true);
		return s;
	}

	// The camera rig as the run holds it: the main camera under a holder that follows the car's mount.
	public static GameObject MakeCameraRig(Transform target, Transform mount, out SmoothFollow follow)
	{
		var rig = Make("CameraRig");
		// The rig starts at the mount's position, so following begins where the camera belongs.
		rig.transform.position = mount.position;
		var camera = Make("Main Camera", rig);
		Add<Camera>(camera);
		Add<Animation>(camera);
		follow = Add<SmoothFollow>(rig, f => { f.target = target; f.cameraPosition = mount; });
		return rig;
	}

	// The car model the run loads by path ("Dalligo/Car/car" + car + grade): the parts CarLogic finds by name,
	// and its effects.
	static void CarPrefab(int id, int model)
	{
		Asset("Dalligo/Car/car" + id + model, car => {
			Add<Animation>(car);
			// Chassis and Body each get a Renderer.
			foreach (var name in new[] { "Chassis", "Body" }) Add<Renderer>(Make(name, car));
			Make("wing_L_N_point", car);
			Make("wing_R_N_point", car);
			Add<CarLogic>(car, c => {
				// Thirteen effect prefabs are set by reflection into the matching "prefab" + name
				// fields, each from "Dalligo/Effect/" + name.
				foreach (var name in new[] { "CoinEffect", "ItemEffect", "BoosterRear", "Dust", "Demage", "WingL", "WingR", "Cloud", "CarWind", "Shadow", "Shield", "PitinBreak", "PitinAssem" })
					typeof(CarLogic).GetField("prefab" + name).SetValue(c, Asset("Dalligo/Effect/" + name));
				c.prefabTrail = Asset("Dalligo/Effect/Trail", go => Add<TrailRenderer>(go));
				// The booster effects carry their named child points: two for the rear effect,
				// three a side for the wings.
				c.prefabBoosterEffect = Asset("Dalligo/Effect/BoosterEffect", go => { Make("BoosterEffect2", go); Make("BoosterEffect3", go); });
				c.prefabBoosterWingL = Asset("Dalligo/Effect/BoosterWingL", go => { for (int i = 1; i <= 3; ++i) Make("booster" + i + "L", go); });
				c.prefabBoosterWingR = Asset("Dalligo/Effect/BoosterWingR", go => { for (int i = 1; i <= 3; ++i) Make("booster" + i + "R", go); });
			});
		});
	}

	// Each road piece is 350 long around its centre, entered at z -175; a turn leaves at x +-175.
	static void Paths()
	{
		// Fifteen points 25 apart run straight through the piece, from z -175 to -175 + 25 × 14 =
		// 175; five paths share this shape.
		var straight = Enumerable.Range(0, 15).Select(i => new Vector3(0, 0, -175 + 25 * i)).ToArray();
		foreach (var name in new[] { "TrackN0Path", "TrackN1Path", "TrackN2Path", "TrackPiPath", "TrackStPath" }) Path(name, straight);
		// Side 1 turns the east path towards +x, side -1 the west path towards -x.
		Path("TrackE0Path", Turn(1));
		Path("TrackW0Path", Turn(-1));
	}

	static Vector3[] Turn(float side)
	{
		// Eight points run from z -175 to 0 (-175 + 25 × 7), then seven run sideways at z 0 out to
		// side × 175; for side 1 the last point is (175, 0, 0).
		return Enumerable.Range(0, 8).Select(i => new Vector3(0, 0, -175 + 25 * i))
			.Concat(Enumerable.Range(1, 7).Select(i => new Vector3(side * 25 * i, 0, 0))).ToArray();
	}

	static void Path(string name, Vector3[] points)
	{
		// Waypoints are named Waypoint0 upward in path order under a DallatraPathManager.
		Asset("Dalligo/Waypoint/" + name, go => {
			Add<DallatraPathManager>(go);
			for (int i = 0; i < points.Length; ++i) Make("Waypoint" + i, go).transform.localPosition = points[i];
		});
	}

	// The three model sets of a piece; an event piece holds its triggers across the lanes and the points
	// where special tiles are laid.
	static GameObject[] Pieces(string name, string eventKind)
	{
		// The sets are named name_0, name_1 and name_2; a piece with no event kind gets no parts.
		return Enumerable.Range(0, 3).Select(j => Piece(name + "_" + j, eventKind == null ? null : (Action<GameObject>)(go => {
			Trigger(go, "EventReady", -150f);
			Trigger(go, eventKind, -120f);
			// Tile points lie at z -100, -80, -60, -40 and -20 in each of the three lanes, fifteen
			// in all, between the event trigger at -120 and the out trigger at -5.
			for (float z = -100f; z <= -20f; z += 20f)
				for (int lane = -1; lane <= 1; ++lane) Make("special_tile_point", go).transform.localPosition = new Vector3(lane * 0.9f, 0.2f, z);
			// Drift kinds end with DriftOut, the hill kinds with HillOut.
			Trigger(go, eventKind.StartsWith("Drift") ? "DriftOut" : "HillOut", -5f);
		}))).ToArray();
	}

	static GameObject Piece(string name, Action<GameObject> fill) { return Asset("Dalligo/Track/" + name, fill); }

	// A trigger across the road's three lanes.
	static void Trigger(GameObject piece, string name, float z)
	{
		var go = Make(name, piece);
		// Layer 10, the one Ahead casts against.
		go.layer = 10;
		go.transform.localPosition = new Vector3(0, 0.2f, z);
		// 3 wide spans all three lanes, whose outer centres lie 1.8 apart.
		Add<BoxCollider>(go, b => b.size = new Vector3(3f, 1f, 1f));
	}

	// Pickups, traps and tiles lie on the "Collider" layer (10) that the car's ray looks at.
	static GameObject Item(string name) { return Asset("Dalligo/Item/" + name, go => go.layer = 10); }

	// A prefab asset: the host's blank one at the path, given its parts once.
	public static GameObject Asset(string path, Action<GameObject> fill = null)
	{
		// Fill runs only the first time a given asset comes back; later calls return it as it is.
		var go = (GameObject)Resources.Load(path);
		if (filled.Add(go)) fill?.Invoke(go);
		return go;
	}

	static UILabel Label(string name, GameObject parent) { return Add<UILabel>(Make(name, parent)); }

	static T Gauge<T>(string name, GameObject ui, out UISlider slider, Action<T, UISlider, UISprite> inspector) where T : Component
	{
		var window = Make(name, ui);
		// The local sl is needed because a lambda cannot use an out parameter.
		var sl = slider = Add<UISlider>(Make("Slider", window), b => b.value = 0f);
		var sprite = Add<UISprite>(Make("Warnning", window));
		return Add<T>(window, w => inspector(w, sl, sprite));
	}

	// --- the player ---

	public int Lane { get { return car.controller.parent == car.pivotL ? -1 : car.controller.parent == car.pivotR ? 1 : 0; } }

	// What the car's ray would meet within range in a lane (-1, 0, 1), nearest first.
	public RaycastHit[] Ahead(int lane, float range)
	{
		// The origin moves along the car's right by 0.9 per lane from the current one: from lane
		// -1, asking for lane 1 shifts it by 1.8; the mask hits layer 10 only.
		var origin = car.raycaster.position + car.transform.right * 0.9f * (lane - Lane);
		return Physics.RaycastAll(origin, car.transform.forward, range, 1 << 10);
	}

	// Drives until the condition holds, as a player: over an event's tiles it holds accel for a blue one and
	// brake for a red one, and with names given it steers with the lane buttons into the lane of the nearest
	// such thing ahead.
	public void Drive(Func<bool> done, string[] after = null, Action each = null, int limit = 6000)
	{
		// Each pass is one 0.05 s step, so the default limit of 6000 covers 300 s of run.
		for (int i = 0; i < limit && !done(); ++i) {
			// Without names only the current lane is cast and the others get empty arrays; the
			// array is indexed by lane + 1.
			var ahead = new[] { -1, 0, 1 }.Select(l => after != null || l == Lane ? Ahead(l, 40f) : new RaycastHit[0]).ToArray();
			// Distance to the nearest named hit in a lane, or float.MaxValue when none matches or
			// no names were given.
			Func<int, float> nearest = l => ahead[l + 1].Where(h => after != null && after.Contains(h.transform.name)).Select(h => h.distance).DefaultIfEmpty(float.MaxValue).Min();
			// OrderBy keeps the -1, 0, 1 order among ties, so with nothing named ahead lane -1
			// comes first; the next line acts only if that lane really holds a match.
			var lane = new[] { -1, 0, 1 }.OrderBy(nearest).First();
			// Steers only when the current lane has no match and another does, one press towards
			// it per step.
			if (nearest(Lane) == float.MaxValue && nearest(lane) < float.MaxValue) (lane < Lane ? lButton : rButton).SendMessage("OnPress", true);
			// A default RaycastHit has a null transform, which tells "no tile within 10" apart
			// from a hit; special_tile1 is red and wants the brake, any other special tile wants
			// accel.
			var tile = ahead[Lane + 1].FirstOrDefault(h => h.distance < 10f && h.transform.name.StartsWith("special_tile"));
			bool red = tile.transform != null && tile.transform.name == "special_tile1";
			// Pressed only when the event window does not already report that pedal held.
			if (tile.transform != null && (red ? !eventWindow.IsPressedBreak : !eventWindow.IsPressedAccel)) (red ? brake : accel).SendMessage("OnPress", true);
			// The callback runs before the step, once per pass.
			each?.Invoke();
			Application.Step(0.05f);
		}
		// done is checked once more, so a drive that used up the limit fails with the frame count.
		Assert.True(done(), "not reached in " + limit + " frames");
	}
}
