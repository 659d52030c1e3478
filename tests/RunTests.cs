// The pit-in run (scene_dalligo), played through its scene: taps and presses on its buttons, frames stepped.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	// A player's first run: the controller question, then the countdown to START.
	static RunScene FirstRun(Action<AppGlobal> save = null)
	{
		// Boot runs before Load so the save callback's changes to AppGlobal are already in place
		// when the scene loads; with returning: false the scene opens the controller question,
		// which the assert below expects.
		RunScene.Boot(returning: false, save);
		var run = RunScene.Load();
		// Two frames give the scene's start-up time to open its window before the window is
		// checked.
		World.Frames(2);
		Assert.True(run.askWindow.activeSelf);
		// Picking buttonControll and then OK is what J25 later sees as controllerType 1, with the
		// L and R buttons shown.
		World.Click(run.buttonControll);
		World.Click(run.askOk);
		// Until steps frames until the state reaches START, so each caller begins with the
		// countdown already over.
		World.Until(() => run.main.GameState == RunMainLogic.GAMESTATE.START);
		return run;
	}

	// A later run: the ready window, with a difficulty chosen or the saved one, then the countdown.
	static RunScene Returning(Action<AppGlobal> save = null, int difficulty = -1)
	{
		RunScene.Boot(returning: true, save);
		var run = RunScene.Load();
		World.Frames(2);
		Assert.True(run.readyWindow.activeSelf);
		// A difficulty of -1 clicks nothing and keeps the saved one; any other value is an index
		// into run.difficulty, clicked before readyOk so it is the one the run uses.
		if (difficulty >= 0) World.Click(run.difficulty[difficulty]);
		World.Click(run.readyOk);
		World.Until(() => run.main.GameState == RunMainLogic.GAMESTATE.START);
		return run;
	}

	[Fact]
	public void J25_PitinRunReachesStartAndThePauseMenuGoesHome()
	{
		var run = FirstRun();
		Assert.False(run.askWindow.activeSelf);
		Assert.False(run.readyWindow.activeSelf);
		Assert.Equal(1, AppGlobal.self.controllerType);
		Assert.True(run.lButton.activeSelf && run.rButton.activeSelf);
		// The car's controller object is the parent of realCar, which is the object that slides
		// between lanes in J26.
		Assert.Same(run.car.controller, run.car.realCar.transform.parent);
		// Two track pieces exist at START; J26 expects a third once the farthest piece reaches z
		// 1050.
		Assert.Equal(2, run.track.transform.childCount);
		Assert.Equal(1, run.main.runLevel);

		World.Click(run.pauseButton);
		World.Click(run.home);
		World.Until(() => Application.loadedLevelName == "scene_chago");
		// Time.timeScale is back to 1 after going home, although pausing sets it to 0 (see J30).
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J26_TheCarFollowsTheRoadChangesLanesAndPicksUp()
	{
		var run = Returning();
		run.Drive(() => run.move.currentPoint > 3);
		Assert.Equal(15, run.move.maxPoint);
		Assert.True(run.car.transform.position.z > 250f);
		// The farthest track child's z is checked each frame; reaching 1050 is the point by which
		// the third piece must exist.
		run.Drive(() => run.track.transform.Cast<Transform>().Max(t => t.position.z) >= 1050f);
		Assert.Equal(3, run.track.transform.childCount);

		// One press on rButton moves one lane right: after 60 frames Lane is 1 and realCar sits at
		// x 0.9 to one decimal.
		run.rButton.SendMessage("OnPress", true);
		World.Frames(60);
		Assert.Equal(1, run.Lane);
		Assert.Equal(0.9f, run.car.realCar.transform.position.x, 1);

		run.Drive(() => run.main.coinCount > 0, new[] { "Coin0" });
		// The run's coinCount is mirrored into AppGlobal.resultCoin and shown as the coin label's
		// text.
		Assert.Equal(run.main.coinCount, AppGlobal.self.resultCoin);
		Assert.Equal(AppGlobal.self.resultCoin.ToString(), run.coinLabel.text);
		float before = 0;
		// The battery value is recorded on every frame until a battery is picked up, so before
		// holds the last value from before the pickup.
		run.Drive(() => { if (run.main.batteryCount > 0) return true; before = run.battery.value; return false; }, new[] { "Battery" });
		Assert.True(run.battery.value > before);
	}

	// A swipe player's drag changes lane once past the threshold, and a reversal in the same drag comes back.
	[Fact]
	public void OneDragChangesLaneAndItsReversalChangesBack()
	{
		var run = Returning(a => a.controllerType = 0);
		// Each touch is at height 600; only x and phase vary.
		Touch At(float x, TouchPhase phase) { return new Touch { position = new Vector2(x, 600f), phase = phase }; }
		Application.Step(0.05f, At(360f, TouchPhase.Began));
		// The drag starts at x 360 and moves to x 260. That 100-pixel move to the left is enough
		// for Lane -1.
		Application.Step(0.05f, At(260f, TouchPhase.Moved));
		Assert.Equal(-1, run.Lane);
		// Moving back to 360 in the same drag, with no new Began, returns to lane 0.
		Application.Step(0.05f, At(360f, TouchPhase.Moved));
		Assert.Equal(0, run.Lane);
	}

	[Fact]
	public void J27_BoosterShieldAndHorn()
	{
		var run = Returning(a => { a.myCar[0].grade = 2; a.MyShield = 1; a.MissionNumber = 6; }, difficulty: 1);
		Assert.Equal(3, run.main.runLevel);

		// startBooster enables the booster button. One press gives boostStep 1, and 40 frames
		// later speed is over SpeedMax+4 with the camera pulled back.
		World.Click(run.startBooster);
		Assert.True(run.boosterButton.GetComponent<UIImageButton>().isEnabled);
		run.boosterButton.SendMessage("OnPress", true);
		Assert.Equal(1, run.main.boostStep);
		World.Frames(40);
		Assert.True(run.car.Speed > run.car.SpeedMax + 4f);
		Assert.True(run.follow.cameraPosition.localPosition.z < -4.4f);

		World.Click(run.shieldButton);
		// Using the shield spends the saved shield, so MyShield goes from 1 to 0.
		Assert.Equal(0, AppGlobal.self.MyShield);
		Assert.True(run.car.ActiveShield);
		float before = 0;
		// The battery is sampled while the shield is active. A drop under 0.01 over that stretch
		// shows the shield holds the battery.
		run.Drive(() => { if (!run.car.ActiveShield) return true; before = run.battery.value; return false; });
		Assert.True(before - run.battery.value < 0.01f);

		string[] traps = { "item_signal01a", "Trap1" };
		// The test drives until Ahead, within 30 units in the current lane, finds a trap with one
		// of the two names.
		run.Drive(() => run.Ahead(run.Lane, 30f).Any(h => traps.Contains(h.transform.name)));
		var trap = run.Ahead(run.Lane, 30f).First(h => traps.Contains(h.transform.name)).transform;
		run.klaxonButton.SendMessage("OnPress", true);
		Assert.Equal(Vector3.zero, trap.localScale);
		Assert.True(run.main.breakTrapCount > 0);
		// Each broken trap scores 10000*4, so one trap gives 40000.
		Assert.Equal(run.main.breakTrapCount * 10000 * 4, run.main.scoreBreak);
		Assert.Equal(1, run.main.klaxonCount);
		// The horn can be used once: klaxonCount is 1 and the button is disabled afterwards.
		Assert.False(run.klaxonButton.GetComponent<UIButton>().isEnabled);
	}

	[Fact]
	public void J28_PitStopRechargesAndRaisesTheLevel()
	{
		// The first run with the controller question, past the tutorial: the pit darkens all the same.
		var run = FirstRun(a => a.TutorialStep = 6);
		// The test drives until the pit machine appears.
		run.Drive(() => run.pitMachine.activeSelf, new[] { "Tire", "Motor", "Battery" });
		// The ambient red channel below 0.1 shows the pit has darkened the scene even though the
		// tutorial is past.
		Assert.True(RenderSettings.ambientLight.r < 0.1f);
		Assert.Equal(RunMainLogic.GAMESTATE.PITIN, run.main.GameState);
		Assert.Equal(0, run.Lane);
		Assert.Equal(CAMERA_STATUS.STATE_D, run.follow.cameraState);
		Assert.Equal(run.track.GetCameraPivot(), run.follow.transform.position);
		float battery = run.battery.value;
		// Every 12th frame a tap is sent on the pitStop selection, until every reel's clip is a
		// pit_stop one, meaning every reel has been stopped.
		run.Drive(() => run.slots.All(r => r.GetComponent<Animation>().clip?.StartsWith("pit_stop") == true),
			each: () => { if (Time.frameCount % 12 == 0) run.input.SendMessage("OnTap", new TapGesture { Selection = run.pitStop }); });
		// After the pit the run is at level 2 with a x2 multiplier. The tire is full and the
		// battery rises by 0.3, capped at 1, so 0.85 becomes 1.
		run.Drive(() => run.main.GameState == RunMainLogic.GAMESTATE.START);
		Assert.Equal(2, run.main.runLevel);
		Assert.Equal(2, run.main.scoreMultiple);
		Assert.Equal(1, run.main.pitinCount);
		Assert.Equal(1f, run.tire.value, 1);
		Assert.Equal(Math.Min(1f, battery + 0.3f), run.battery.value, 1);
		Assert.Equal(CAMERA_STATUS.STATE_A, run.follow.cameraState);
		// Ambient light has to come back above 0.4 after the pit.
		run.Drive(() => RenderSettings.ambientLight.r > 0.4f);
	}

	// Three reels turned to the jackpot face (270-360 degrees, as the pit_spin clip leaves them) pay a gem.
	[Fact]
	public void ThreeJackpotFacesPayAGem()
	{
		var run = Returning();
		int gems = AppGlobal.self.MyGem;
		run.Drive(() => run.pitMachine.activeSelf);
		bool banner = false;
		run.Drive(() => run.slots.All(r => r.GetComponent<Animation>().clip?.StartsWith("pit_stop") == true),
			each: () => {
				// Each reel is forced to 315 degrees on every frame, inside the 270-360 band, so
				// each one stops on pit_stop3.
				foreach (var reel in run.slots) reel.transform.localRotation = Quaternion.Euler(0, 0, 315);
				if (Time.frameCount % 12 == 0) run.input.SendMessage("OnTap", new TapGesture { Selection = run.pitStop });
			});
		Assert.All(run.slots, r => Assert.Equal("pit_stop3", r.GetComponent<Animation>().clip));
		// The |= records whether a PitJackpot object existed on any frame before START, because
		// the banner may be gone by then.
		run.Drive(() => run.main.GameState == RunMainLogic.GAMESTATE.START, each: () => banner |= GameObject.Find("PitJackpot") != null);
		Assert.True(banner);
		Assert.Equal(gems + 1, AppGlobal.self.MyGem);
	}

	// The next piece is handed on two points before a piece's end: a road bending there is still driven to its end.
	[Fact]
	public void TheCarDrivesAPiecesLastPointsBeforeTheNext()
	{
		RunScene.Boot(returning: true);
		var run = RunScene.Load();
		// Point 13 of the TrackN0Path asset is moved 3 units in x before the run starts. The
		// pieces built from it then carry that bend.
		RunScene.Asset("Dalligo/Waypoint/TrackN0Path").transform.GetChild(13).localPosition += new Vector3(3f, 0, 0);
		World.Frames(2);
		World.Click(run.readyOk);
		World.Until(() => run.main.GameState == RunMainLogic.GAMESTATE.START);
		// The test picks the TrackN0Path piece whose first point is nearest the car, which is the
		// piece being driven, and takes its bent point.
		var bend = UnityEngine.Object.FindObjectsOfType<DallatraPathManager>().Where(p => p.name.StartsWith("TrackN0Path"))
			.OrderBy(p => Vector3.Distance(p.GetPoint(0), run.car.transform.position)).First().GetPoint(13);
		float nearest = float.MaxValue;
		// The car's closest approach to the bend is kept until it is 50 units past it. Under 1
		// unit means the car drove through the bend instead of cutting to the next piece.
		run.Drive(() => run.car.transform.position.z > bend.z + 50f, each: () => nearest = Math.Min(nearest, Vector3.Distance(run.car.transform.position, bend)));
		Assert.True(nearest < 1f, "passed the bend at " + nearest);
	}

	[Fact]
	public void J29_EventScoresAndMissionPays()
	{
		// Mission 7 is the one this event completes. Finishing it raises MissionNumber to 8 and
		// adds 300 to resultCoin.
		var run = Returning(a => a.MissionNumber = 7);
		run.Drive(() => run.main.eventIn);
		Assert.True(run.accel.activeSelf && run.brake.activeSelf);
		int coins = AppGlobal.self.resultCoin;
		run.Drive(() => !run.main.eventIn);
		Assert.Equal(8, AppGlobal.self.MissionNumber);
		Assert.Equal(coins + 300, AppGlobal.self.resultCoin);
		Assert.True(run.missionSuccess.activeSelf);
		// The event score is checked only after the accel button hides, when it equals
		// eventPassScore.
		run.Drive(() => !run.accel.activeSelf);
		Assert.True(run.main.scoreEvent > 0);
		Assert.Equal(run.main.eventPassScore, run.main.scoreEvent);
	}

	[Fact]
	public void J30_BatteryOutContinueGiveUpAndResult()
	{
		// The store server is disposed at the end of the test. The failed gem purchase below goes
		// through it.
		using var server = ShopScene.Server();
		// One gem pays the first continue. MyCoin 100 is the base for the final coin check.
		var run = Returning(a => { a.myCar[0].grade = 2; a.MyGem = 1; a.MyCoin = 100; }, difficulty: 1);
		float shaken = 0;
		// The largest shake offset is kept while the battery drains. When the continue window
		// opens the shake has settled back to zero.
		run.Drive(() => run.continueWindow.activeSelf, each: () => shaken = Math.Max(shaken, run.shake.transform.localPosition.magnitude));
		Assert.Equal(RunMainLogic.GAMESTATE.CONTINUE, run.main.GameState);
		Assert.Equal(0f, run.battery.value);
		Assert.True(shaken > 0f);
		Assert.Equal(Vector3.zero, run.shake.transform.localPosition);

		// A base-set signal lies on the road just ahead; continuing clears it.
		var signal = (GameObject)UnityEngine.Object.Instantiate(RunScene.Asset("Dalligo/Item/item_signal02a", go => go.layer = 10));
		signal.name = "item_signal02a";
		signal.transform.position = run.car.raycaster.position + run.car.raycaster.forward * 10f;
		// Continuing spends the one gem and scales the signal on the road to zero.
		World.Click(run.continueButton);
		Assert.Equal(Vector3.zero, signal.transform.localScale);
		Assert.Equal(0, AppGlobal.self.MyGem);
		Assert.False(run.continueWindow.activeSelf);
		run.Drive(() => run.main.GameState == RunMainLogic.GAMESTATE.START);
		Assert.Equal(1f, run.battery.value, 1);

		World.Click(run.pauseButton);
		Assert.Equal(0f, Time.timeScale);
		// Pausing stops time. Giving up reopens the continue window, now at a cost of 2 gems.
		World.Click(run.giveup);
		run.Drive(() => run.continueWindow.activeSelf);
		Assert.Equal("2", run.continueWindow.transform.Find("CostGem").GetComponent<UILabel>().text);
		var answer = ShopScene.StoreAnswer();
		// With 0 gems, continue becomes a purchase of gem0. The polled store answer reports
		// failure, so no gem arrives and the window stays open.
		World.Click(run.continueButton);
		World.Until(() => answer() != null);
		Assert.Equal(("gem0", false), (answer().purchase.SKU, answer().isSuccess));
		Assert.Equal(0, AppGlobal.self.MyGem);
		Assert.True(run.continueWindow.activeSelf);
		int coins = AppGlobal.self.resultCoin;
		World.Click(run.continueGiveup);
		Assert.True(run.resultWindow.activeSelf);
		// Giving up adds a tenth of resultCoin with integer division, so 57 becomes 62. MyCoin
		// becomes 100 plus that total.
		Assert.Equal(coins + coins / 10, AppGlobal.self.resultCoin);
		Assert.Equal(100 + AppGlobal.self.resultCoin, AppGlobal.self.MyCoin);
		Assert.Equal(run.main.TotalScore, (int)AppGlobal.self.resultTotalScoreBest);
		// The best label is filled some frames later, formatted N0 with thousands separators.
		run.Drive(() => run.bestLabel.text != "");
		Assert.Equal(string.Format("{0:N0}", run.main.TotalScore), run.bestLabel.text);
	}

	// The pit trigger sets cameraPivot and STATE_B, pit-out calls StartPitout (RunCarLogic).
	[Fact]
	public void J36_SmoothFollowStateChain()
	{
		World.Fresh();
		var car = new GameObject("Car");
		var mount = TitleScene.Make("CameraPosition", car);
		mount.transform.localPosition = new Vector3(0, 2f, -4f);
		// A bare car with its camera mount at (0,2,-4) gets the camera rig, with no track or run
		// logic around it.
		RunScene.MakeCameraRig(car.transform, mount.transform, out var follow);
		var seen = new List<CAMERA_STATUS> { follow.cameraState };
		// frames steps 200 frames and appends each change of state, so seen records the sequence
		// the camera passes through.
		Action frames = () => { for (int i = 0; i < 200; ++i) { World.Frames(1); if (seen.Last() != follow.cameraState) seen.Add(follow.cameraState); } };
		World.Frames(1);
		Assert.Equal(mount.transform.position, follow.transform.position);

		follow.cameraPivot = new Vector3(4f, 3f, 10f);
		// Setting a pivot and STATE_B leaves the camera at the pivot, at maxDistance, looking at
		// the car.
		follow.cameraState = CAMERA_STATUS.STATE_B;
		frames();
		Assert.Equal(follow.cameraPivot, follow.transform.position);
		Assert.Equal(follow.maxDistance, follow.distance);
		Assert.Equal(Quaternion.LookRotation(car.transform.position - follow.cameraPivot), follow.transform.rotation);

		car.transform.position = new Vector3(0, 0, 20f);
		follow.StartPitout();
		// This state is added without the change check, so the expected list holds only if
		// StartPitout has already moved the state on to STATE_C.
		seen.Add(follow.cameraState);
		frames();
		Assert.Equal(new[] { CAMERA_STATUS.STATE_A, CAMERA_STATUS.STATE_B, CAMERA_STATUS.STATE_C, CAMERA_STATUS.STATE_D, CAMERA_STATUS.STATE_E, CAMERA_STATUS.STATE_F, CAMERA_STATUS.STATE_A }, seen);
		Assert.Equal(follow.minDistance, follow.distance);
		Assert.Equal(mount.transform.position, follow.transform.position);
	}

	// A later run starts at the saved difficulty; another needs a car of twice its grade, and level and
	// multiplier follow it, the multiplier capped at x32.
	[Fact]
	public void DifficultyIsSavedAndNeedsACarOfTwiceItsGrade()
	{
		// With a grade-4 car and saved difficulty 1, the scene starts at level 3, multiplier 4,
		// track level 3.
		RunScene.Boot(returning: true, a => { a.myCar[1].grade = 4; PlayerPrefs.SetInt("Pitin Difficult", 1); });
		var run = RunScene.Load();
		World.Frames(2);
		Assert.Equal((3, 4, 3), (run.main.runLevel, run.main.scoreMultiple, run.track.trackLevel));
		// Difficulty 3 shows the Alert3 label and leaves runLevel at 3. Difficulty 2 hides the
		// label and is accepted.
		World.Click(run.difficulty[3]);
		Assert.Equal(1f, run.readyWindow.transform.Find("Alert3").GetComponent<UILabel>().alpha);
		Assert.Equal(3, run.main.runLevel);
		World.Click(run.difficulty[2]);
		Assert.Equal(0f, run.readyWindow.transform.Find("Alert3").GetComponent<UILabel>().alpha);
		World.Click(run.readyOk);
		World.Until(() => run.main.GameState == RunMainLogic.GAMESTATE.START);
		// Difficulty 2 gives level 5, multiplier 16 and track level 6, and it is saved for the
		// next run.
		Assert.Equal((5, 16, 6), (run.main.runLevel, run.main.scoreMultiple, run.track.trackLevel));
		Assert.Equal(2, PlayerPrefs.GetInt("Pitin Difficult"));
	}

	// Pressing the booster again near the end of a boost recharges it one step up, to step 3 at most,
	// and the boost stops once the gauge runs dry.
	[Fact]
	public void BoosterStepsUpToThreeAndStopsWhenSpent()
	{
		var run = Returning();
		World.Click(run.startBooster);
		var button = run.boosterButton.GetComponent<UIImageButton>();
		// Each of the four presses waits until the button is enabled again. The step goes 1, 2, 3
		// and then stays at 3.
		for (int press = 1; press <= 4; ++press) {
			run.Drive(() => button.isEnabled);
			int step = run.main.boostStep;
			run.boosterButton.SendMessage("OnPress", true);
			Assert.Equal(Math.Min(step + 1, 3), run.main.boostStep);
		}
		World.Frames(40);
		// At step 3 the speed settles at SpeedMax+9, checked to zero decimals.
		Assert.Equal(run.car.SpeedMax + 9f, run.car.Speed, 0);
		// The boost ends with step 0 and manualBoost off, and the gauge is empty.
		run.Drive(() => run.main.boostStep == 0);
		Assert.False(run.main.manualBoost);
		Assert.Equal(0f, run.booster.value);
	}
}
