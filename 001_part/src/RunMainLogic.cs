/*
 * Runs one race as a singleton state machine. GameState goes from READY through a countdown
 * (SIGNAL) to START, then to PREOVER, CONTINUE or RESET, with PITIN_READY, PITIN and EVENT as
 * detours that lead back to START. Each frame, Update picks what to do from the state: ease the
 * car's Speed toward a boosted target or down to zero, and call the car's per-frame run step.
 * Manual, drift, pit and signal flags add into one speed bonus, and pause, pit and event code stop
 * and resume the boost around them. Coroutines fade the ambient light on pit-in and tunnel exit,
 * and BATTLE mode sends the total score at a fixed interval.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections;

public class RunMainLogic : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so other scripts reach the last awakened instance through this field.
	/// </summary>
	public static RunMainLogic self;

	/// <summary>
	/// Update acts only in START, PREOVER, PITIN_READY, PITIN and EVENT; in the other states this
	/// class gives the car no per-frame run step.
	/// </summary>
	public enum GAMESTATE {
		READY,//0
		SIGNAL,//1
		START,//2
		PAUSE,//3
		PREOVER,//4
		OVER,//5
		RESET,//6
		PITIN_READY,//7
		PITIN,//8
		EVENT_READY,//9
		EVENT,//10
		CONTINUE//11
	};

	public enum RUSH_MODE {
		PITIN,
		MAXIMUM,
		BATTLE,
		TIME
	};
	/// <summary>
	/// Only PITIN gets setup in Start, and only BATTLE syncs scores and skips the continue prompt.
	/// </summary>
	public RUSH_MODE mode = RUSH_MODE.PITIN;

	[HideInInspector] public GAMESTATE GameState;

	public bool						eventIn;
	/// <summary>
	/// Raised by one on each Pitout, capped at 15.
	/// </summary>
	public int						runLevel = 1;

	public RunCarLogic						carLogic;
	public GameObject						objectContinuePlay;
	public GameObject						prefabCount;
	public GameObject						pauseButton;
	public GameObject						pitMachine;

	public GameObject						objectBoostLabel;
	public GameObject						objectAskController;
	public GameObject						objectPintinReadyWindow;

	// 机能
	[HideInInspector] public int			boostStep;
	/// <summary>
	/// True while the boost sound and car boost effect are on, between StartBoostEffect and
	/// StopBoostEffect.
	/// </summary>
	[HideInInspector] public bool			boostEffect;
	[HideInInspector] public bool			boostPause;
	[HideInInspector] public bool			manualBoost;
	[HideInInspector] public bool			driftBoost;
	[HideInInspector] public bool			pitinBoost;
	[HideInInspector] public bool			signalBoost;
	
	[HideInInspector] public bool			doubleBooster;
	[HideInInspector] public float			doubleBoosterTime;
	[HideInInspector] public bool			doubleBattery;
	[HideInInspector] public float			doubleBatteryTime;
	[HideInInspector] public bool			doubleMotor;
	[HideInInspector] public float			doubleMotorTime;
	[HideInInspector] public bool			doubleTire;
	[HideInInspector] public float			doubleTireTime;
	
	[HideInInspector] public bool			confuseControl;
	[HideInInspector] public float			confuseControlTime;

	// 스코어
	[HideInInspector] public int			scoreMultiple = 1;

	/// <summary>
	/// Kept as a float; TotalScore truncates it.
	/// </summary>
	[HideInInspector] public float			scoreDistance;
	[HideInInspector] public int			scoreBolt;
	[HideInInspector] public int			scoreEvent;
	[HideInInspector] public int			scoreBreak;

	[HideInInspector] public int			boltCount;
	[HideInInspector] public int			coinCount;
	[HideInInspector] public int			batteryCount;
	[HideInInspector] public int			tireCount;
	[HideInInspector] public int			motorCount;
	[HideInInspector] public int			boosterCount;
	[HideInInspector] public int			klaxonCount;

	[HideInInspector] public int			breakTrapCount;

	[HideInInspector] public int			boosterMaxCount;

	[HideInInspector] public bool			eventPass;
	[HideInInspector] public int			eventPassScore;

	[HideInInspector] public int			pitinCount;

	/// <summary>
	/// These are only set in Start's PITIN branch, so in other modes they keep their default value.
	/// </summary>
	Color originalColor;
	Color pitinColor;
	Color tunnelOutColor;

	float boostSpeed;

	/// <summary>
	/// Seconds between BATTLE score sends, so about five sends per second.
	/// </summary>
	float multi_sync_time = 0.2f;
	float multi_send_time;

	/// <summary>
	/// Example: 123.9 distance + 10 bolts + 0 event + 5 break gives 138.
	/// </summary>
	public int TotalScore {
		get {
			return (int)scoreDistance +scoreBolt +scoreEvent +scoreBreak;
		}
	}
	void Awake() {
		self = this;
		GameState = GAMESTATE.READY;
	}

	void Start() {
		switch(mode) {
		case RUSH_MODE.PITIN:
			int ask = PlayerPrefs.GetInt("PlayAskController", 0);
			// The first PITIN run only shows the controller prompt and stores the flag, a later one
			// the ready window with the difficulty; the countdown then has to be started through
			// StartByManual.
			if(ask == 0) {
				objectAskController.SetActive(true);
				PlayerPrefs.SetInt("PlayAskController", 1);
			}
			else {
				objectPintinReadyWindow.SetActive(true);
			}

			originalColor = RenderSettings.ambientLight;
			pitinColor = new Color(0.02f, 0.02f, 0.02f);
			tunnelOutColor = new Color(1, 1, 1);
			break;
		}
	}

	public void StartByManual() {
		StartCoroutine("TaskSlowStart");
	}
	
	IEnumerator TaskSlowStart() {
		while(RunTrackLogic.self == null || RunTrackLogic.self.trackLoad == false) yield return 0;
		yield return 0;

		RunTrackLogic.self.ManualInit(mode);

		yield return new WaitForSeconds(0.5f);

		RunCarLogic.self.SetCar(AppGlobal.self.myCarID, AppGlobal.self.SelectModel);

		if(mode == RUSH_MODE.PITIN) {
			DalligoMissionWindowLogic.self.ActiveWindow();
			DalligoTooltipWindowLogic.self.ActiveWindow();
		}

		yield return new WaitForSeconds(0.5f);

		GameStart();
	}

	/// <summary>
	/// Timeline after any delay: SIGNAL and counter spawn, count sound at 1 s, START and car start
	/// at 3 s, end animation at 3.1 s, counter destroyed at 4 s after spawn.
	/// </summary>
	IEnumerator CountDown(float delay) {
		if(delay > 0) yield return new WaitForSeconds(delay);

		GameState = GAMESTATE.SIGNAL;

		carLogic.GamePreStart();

		GameObject count = Instantiate(prefabCount);
		// Parenting to the car places the counter relative to the car; unparenting afterwards
		// leaves it fixed in the world while the car moves.
		count.transform.parent = carLogic.gameObject.transform;
		count.transform.localRotation = Quaternion.identity;
		count.transform.localPosition = new Vector3(0, prefabCount.transform.localPosition.y, prefabCount.transform.localPosition.z);
		count.transform.parent = null;
		Destroy(count, 4);
		
		yield return new WaitForSeconds(1);		
		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COUNT);

		yield return new WaitForSeconds(2);

		GameState = GAMESTATE.START;

		carLogic.GameStart();

		yield return new WaitForSeconds(0.1f);

		count.GetComponent<Animation>().Play("end");
	}

	/// <summary>
	/// Same timeline as CountDown, but with no delay and no GamePreStart call, and the car resumes
	/// through GameStartByContinue.
	/// </summary>
	IEnumerator CountDownByContinue() {
		GameState = GAMESTATE.SIGNAL;
		
		GameObject count = Instantiate(prefabCount);
		count.transform.parent = carLogic.gameObject.transform;
		count.transform.localRotation = Quaternion.identity;
		count.transform.localPosition = new Vector3(0, prefabCount.transform.localPosition.y, prefabCount.transform.localPosition.z);
		count.transform.parent = null;
		Destroy(count, 4);
		
		yield return new WaitForSeconds(1);		
		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COUNT);
		
		yield return new WaitForSeconds(2);
		
		GameState = GAMESTATE.START;
		
		carLogic.GameStartByContinue();
		
		yield return new WaitForSeconds(0.1f);
		
		count.GetComponent<Animation>().Play("end");
	}

	void Update() {
		if(GameState == GAMESTATE.START) {
			if(mode == RUSH_MODE.BATTLE) {
				// Throttles the send to once per multi_sync_time.
				if(Time.time - multi_send_time > multi_sync_time) {
					multi_send_time = Time.time;
					GoogleMultiManager.self.SendScore(TotalScore);
				}
			}
			UpdateRun();
			carLogic.UpadteRun();

		} 
		else if(GameState == GAMESTATE.PREOVER) {
			// Exponential slow-down: at 60 fps each frame removes about 8% of the speed.
			carLogic.Speed = Mathf.Lerp(carLogic.Speed, 0, Time.deltaTime * 5);
			// Lerp never reaches zero, so speed snaps to 0 below 0.1; BATTLE ends at once, other
			// modes wait at the continue prompt.
			if(carLogic.Speed < 0.1f) {
				carLogic.Speed = 0;
				if(mode == RUSH_MODE.BATTLE) {
					GameOver();
				}
				else {
					GameState = GAMESTATE.CONTINUE;
					objectContinuePlay.SetActive(true);
				}
			}
			else {
				carLogic.UpadteRun();
			}
		} 
		else if(GameState == GAMESTATE.PITIN_READY) {
			// Brakes twice as hard as PREOVER. TaskBeforePitin sets PITIN before its first yield,
			// so Pitin runs only once here.
			carLogic.Speed = Mathf.Lerp(carLogic.Speed, 0, Time.deltaTime * 10);
			if(carLogic.Speed < 1) {
				Pitin();
			}
			carLogic.UpadteRun();
		}
		else if(GameState == GAMESTATE.PITIN) {
			carLogic.UpadteRun();
		}
		else if(GameState == GAMESTATE.EVENT) {
			carLogic.UpadteRun();
		}
	}

	/// <summary>
	/// Adds each active boost into one bonus. Example: step 2 manual plus drift gives 7.5 + 5 =
	/// 12.5, and speed goes toward SpeedMax + 12.5 at rate 10·dt. With no bonus it drifts back to
	/// SpeedMax ten times slower.
	/// </summary>
	void UpdateRun() {
		boostSpeed = 0;
		if(manualBoost) {
			if(boostStep == 1) {
				boostSpeed += 5;
			}
			else if(boostStep == 2) {
				boostSpeed += 7.5f;
			}
			else if(boostStep >= 3) {
				boostSpeed += 9;
			}
		}

		if(driftBoost) {
			boostSpeed += 5;
		}

		if(pitinBoost) {
			boostSpeed += 5;
		}

		if(signalBoost) {
			boostSpeed += 5;
		}

		if(boostSpeed > 0) {
			carLogic.Speed = Mathf.Lerp(carLogic.Speed, carLogic.SpeedMax + boostSpeed, Time.deltaTime * 10);
		}
		else {
			carLogic.Speed = Mathf.Lerp(carLogic.Speed, carLogic.SpeedMax, Time.deltaTime);
		}
	}

	public void StartDriftBooster() {
		driftBoost = true;
		// Drift and pit boosts share this one camera flag, so stopping either turns the camera
		// boost off even if the other is still running.
		Camera.main.transform.parent.GetComponent<SmoothFollow>().UseBooster = true;
	}

	public void StopDriftBooster() {
		driftBoost = false;
		Camera.main.transform.parent.GetComponent<SmoothFollow>().UseBooster = false;
	}

	public void StartPitinBooster() {
		pitinBoost = true;
		Camera.main.transform.parent.GetComponent<SmoothFollow>().UseBooster = true;
	}

	public void StopPitinBooster() {
		pitinBoost = false;
		Camera.main.transform.parent.GetComponent<SmoothFollow>().UseBooster = false;
	}

	/// <summary>
	/// Each call counts a use and raises the step by one, capped at 3; the label shows the current
	/// step.
	/// </summary>
	public void UseBooster() {
		boosterCount++;
		boostStep++;
		if(boostStep > 3)
			boostStep = 3;
		manualBoost = true;
		StartBoostEffect();
		
		objectBoostLabel.SetActive(true);
		objectBoostLabel.GetComponent<UILabel>().text = string.Format("{0}", boostStep);
	}

	/// <summary>
	/// Clears the manual boost fully. PauseBooster, by contrast, keeps the step.
	/// </summary>
	public void StopBooster() {
		StopBoostEffect();
		manualBoost = false;
		boostStep = 0;

		carLogic.DetachBooster();

		objectBoostLabel.SetActive(false);
		objectBoostLabel.GetComponent<UILabel>().text = string.Format("0");
	}

	/// <summary>
	/// Leaves manualBoost and boostStep unchanged, so ResumeBooster can reattach at the same level.
	/// </summary>
	void PauseBooster() {
		boostPause = true;
		StopBoostEffect();
		
		carLogic.DetachBooster();
	}

	/// <summary>
	/// Reattaches only if a manual boost step was kept by PauseBooster.
	/// </summary>
	void ResumeBooster() {
		boostPause = false;

		if(boostStep > 0) {
			carLogic.AtachBooster();
			StartBoostEffect();
		}
	}

	/// <summary>
	/// The BOOST car sound plays on both start and stop; only the run audio differs, BOOST here and
	/// RUN on stop.
	/// </summary>
	void StartBoostEffect() {
		boostEffect = true;
		carLogic.UseBooster();

		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.BOOST);
		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIORUN, (int)SoundLogic.AUDIOCAR.BOOST);
	}

	void StopBoostEffect() {
		boostEffect = false;

		carLogic.StopBooster();

		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.BOOST);
		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIORUN, (int)SoundLogic.AUDIOCAR.RUN);
	}

	/// <summary>
	/// Speed saved by GamePause(true) and restored by GamePause(false).
	/// </summary>
	float lastSpeed;

	/// <summary>
	/// The string form of StartCoroutine passes delay as the coroutine's single argument.
	/// </summary>
	public void GameStart(float delay = 0) {
		manualBoost = false;
		boostStep = 0;

		StartCoroutine("CountDown", delay);
	}

	/// <summary>
	/// The PREOVER guard makes repeat calls do nothing.
	/// </summary>
	public void GamePreOver() {
		if(GameState == GAMESTATE.PREOVER) return;

		GameState = GAMESTATE.PREOVER;

		StopBooster();

		carLogic.PreOver();
		
		BoosterButtonLogic.self.Reset();
	}

	/// <summary>
	/// Does not stop the booster. Setting Speed to 0 makes the next PREOVER frame pass the 0.1
	/// check at once.
	/// </summary>
	public void GameOverByGiveup() {
		if(GameState == GAMESTATE.PREOVER) return;
		
		GameState = GAMESTATE.PREOVER;
		
		carLogic.PreOver();
		carLogic.Speed = 0;
	}

	/// <summary>
	/// RESET gets no Update branch, and Pitin refuses to run in it.
	/// </summary>
	public void GameOver() {
		GameState = GAMESTATE.RESET;

		carLogic.GameOver();
	}

	public void ContinueGame() {
		RunCarLogic.self.ContinuePlay();
		
		manualBoost = false;
		boostStep = 0;
		
		StartCoroutine("CountDownByContinue");
	}

	/// <summary>
	/// Leaves GameState unchanged; only boosting is paused and the event UI shown.
	/// </summary>
	public void EventReady() {
		if(GameState == GAMESTATE.PREOVER) return;

		boostPause = true;

		SteeringWindowLogic.self.EventIn();

		DalligoEventWindowLogic.self.ActiveButton(true);
	}

	public void EventIn() {
		if(GameState == GAMESTATE.PREOVER) return;
		GameState = GAMESTATE.EVENT;

		eventIn = true;
	}

	public void EventOut() {
		if(GameState == GAMESTATE.PREOVER) return;
		GameState = GAMESTATE.START;

		eventIn = false;

		StartCoroutine("TaskEventOutDelay");
	}

	/// <summary>
	/// Timeline: drift boost on at 0 s, event UI closed at 0.3 s, boostPause cleared at 0.6 s,
	/// drift boost off at 10 s.
	/// </summary>
	IEnumerator TaskEventOutDelay() {
		StartDriftBooster();

		yield return new WaitForSeconds(0.3f);

		SteeringWindowLogic.self.EventOut();
		DalligoEventWindowLogic.self.ActiveButton(false);

		yield return new WaitForSeconds(0.3f);

		boostPause = false;

		yield return new WaitForSeconds(9.4f);

		StopDriftBooster();
	}

	/// <summary>
	/// Update then brakes the car and calls Pitin once the speed is under 1.
	/// </summary>
	public void PitinReady() {
		GameState = GAMESTATE.PITIN_READY;

		PauseBooster();
	}

	/// <summary>
	/// Starts the pit sequence and the light fade together.
	/// </summary>
	public void Pitin() {
		if(GameState == GAMESTATE.PREOVER || GameState == GAMESTATE.RESET) return;
		
		StartCoroutine("TaskBeforePitin");
		
		StartCoroutine("TaskAmbiantFadeOut");
	}

	/// <summary>
	/// Sets PITIN before the first yield, so the state changes as soon as StartCoroutine returns.
	/// After that the car, the steering UI and the pit machine follow at 0.2, 0.5 and 1.0 s.
	/// </summary>
	IEnumerator TaskBeforePitin() {
		boostPause = true;
		GameState = GAMESTATE.PITIN;

		yield return new WaitForSeconds(0.2f);

		carLogic.Pitin();

		yield return new WaitForSeconds(0.3f);
		
		SteeringWindowLogic.self.Pitin();
		
		yield return new WaitForSeconds(0.5f);
		
		pitMachine.SetActive(true);
		RenderSettings.fog = false;
	}

	/// <summary>
	/// Compares only the red channel and stops within 0.01, leaving the last lerped colour rather
	/// than pitinColor exactly.
	/// </summary>
	IEnumerator TaskAmbiantFadeOut() {
		Color fColor = originalColor;
		Color tColor = pitinColor;

		while(Mathf.Abs(fColor.r - tColor.r) > 0.01f) {
			fColor = Color.Lerp(fColor, tColor, Time.deltaTime * 2);
			RenderSettings.ambientLight = fColor;
			yield return 0;
		}
	}

	/// <summary>
	/// Unpausing always sets START, whatever the state before the pause.
	/// </summary>
	public void GamePause(bool pause) {
		if(GameState == GAMESTATE.PREOVER) return;

		boostPause = pause;

		if(pause) {
			GameState = GAMESTATE.PAUSE;
			lastSpeed = carLogic.Speed;
			carLogic.Speed = 0;
		}
		else {
			GameState = GAMESTATE.START;
			carLogic.Speed = lastSpeed;
		}
	}

	/// <summary>
	/// scoreMultiple doubles 1, 2, 4, 8, 16, 32 and then stays at 32 from the fifth pit-out on.
	/// </summary>
	public void Pitout() {
		if(runLevel < 15) runLevel ++;

		if(scoreMultiple < 32)
			scoreMultiple *= 2;
		
		carLogic.Pitout();
		StartCoroutine("TaskAfterPitout");
	}

	public void TunnelOut() {
		StartCoroutine("TaskAmbiantFadeIn");
	}

	/// <summary>
	/// After 2.5 s the run returns to START with any kept manual boost and a 10 s pit boost.
	/// </summary>
	IEnumerator TaskAfterPitout() {
		yield return new WaitForSeconds(2.5f);

		SteeringWindowLogic.self.Pitout();
		
		GameState = GAMESTATE.START;
		boostPause = false;

		ResumeBooster();
		StartPitinBooster();

		yield return new WaitForSeconds(10);

		StopPitinBooster();
	}

	/// <summary>
	/// The fade rate scales with car speed (3·dt at Speed 30), so it stalls while the car is
	/// stopped; fog is turned back on first.
	/// </summary>
	IEnumerator TaskAmbiantFadeIn() {
		RenderSettings.fog = true;

		Color fColor = pitinColor;
		Color tColor = tunnelOutColor;

		while(Mathf.Abs(fColor.r - tColor.r) > 0.01f) {
			fColor = Color.Lerp(fColor, tColor, Time.deltaTime * (3 * carLogic.Speed / 30));
			RenderSettings.ambientLight = fColor;
			yield return 0;
		}

		fColor = tunnelOutColor;
		tColor = originalColor;

		// Looser 0.1 threshold than the first loop, so the fade stops short and then sets the
		// original light.
		while(Mathf.Abs(fColor.r - tColor.r) > 0.1f) {
			fColor = Color.Lerp(fColor, tColor, Time.deltaTime * (10 * carLogic.Speed / 30));
			RenderSettings.ambientLight = fColor;
			yield return 0;
		}
		RenderSettings.ambientLight = tColor;
	}
}
