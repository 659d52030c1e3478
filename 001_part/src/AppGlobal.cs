/*
 * Keeps the player's game state for the whole session and moves it between PlayerPrefs, a live
 * in-memory copy and a Base64 cloud save. Awake keeps one instance across scene loads, reads
 * settings and per-car progress from PlayerPrefs, and fills the car stat table.
 * OnParseDataFromCloud decodes cloud text into the SaveData1 record (converting the older SaveData
 * layout when needed) and SetDataFromCloud copies it into the live fields. SaveDataToSG does the
 * reverse and hands the Base64 string to GoogleManager. Run results, purchases and upgrades change
 * the live fields, and most of them save through the MyCoin or MyGem setters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class AppGlobal : MonoBehaviour {

	/// <summary>
	/// Setting a higher value adds the gain to the lifetime gem total and reports it as achievement
	/// progress; for example 10 set to 15 adds 5 to accGem. A lower value only changes the balance.
	/// Every set, up or down, ends with a full save through SaveDataToSG.
	/// </summary>
	public int MyGem { 
		set {
			if (value > myGem) {
				_saveData.accGem += value - myGem;
				GoogleManager.self.IncreasementAchievement(GoogleManager.ENUM_ACHIEVE.GEM, _saveData.accGem);
			}
			myGem = value;
			SaveDataToSG();
		}
		get { return myGem; } 
	}
	
	/// <summary>
	/// Raises the balance and the lifetime total directly, so it neither reports achievement
	/// progress nor saves. The run-result methods rely on the MyCoin assignment that follows to
	/// write it out.
	/// </summary>
	public void AddGem(int gem) { 
		myGem += gem; 
		_saveData.accGem += gem;
	}
	
	/// <summary>
	/// Same rule as MyGem: only increases add to accCoin and report progress, and every assignment
	/// triggers SaveDataToSG, so spending coins also saves.
	/// </summary>
	public int MyCoin {
		set { 
			if (value > myCoin) {
				_saveData.accCoin += value - myCoin;
				GoogleManager.self.IncreasementAchievement(GoogleManager.ENUM_ACHIEVE.COIN, _saveData.accCoin);
			}
			myCoin = value;
			SaveDataToSG();
		}
		get { return myCoin; }
	}
	
	public int MyShield {
		set { myShield = value; }
		get { return myShield; }
	}
	
	public int MySBooster {
		set { mySBooster = value; }
		get { return mySBooster; }
	}

	public int CoinMultifly {
		set { coinMultifly = value; }
		get { return coinMultifly; }
	}
	
	public int BoltGrade {
		set { boltGrade = value; }
		get { return boltGrade; }
	}

	public int BoosterGrade {
		set { boosterGrade = value; }
		get { return boosterGrade; }
	}

	public int KlaxonGrade {
		set { klaxonGrade = value; }
		get { return klaxonGrade; }
	}

	public DateTime AttendanceTime {
		set { attendanceTime = value; }
		get { return attendanceTime; }
	}

	/// <summary>
	/// Clamps only from above: 7 is stored as 5, while negative values pass through unchanged.
	/// </summary>
	public int AttendanceCount {
		set { 
			attCount = value;
			if (attCount > 5) attCount = 5;
		}
		get { return attCount; }
	}

	/// <summary>
	/// Lives only in the save record, so it persists with the next save. Achievement progress is
	/// reported only when a GoogleManager instance exists.
	/// </summary>
	public int AccumulatedAssem {
		set { 
			_saveData.accAssem = value; 
			if (GoogleManager.self)
				GoogleManager.self.IncreasementAchievement(GoogleManager.ENUM_ACHIEVE.ASSEM, _saveData.accAssem);
		}
		get { return _saveData.accAssem; }
	}

	public int AccumulatedRun {
		set { 
			_saveData.accRun = value; 
			if (GoogleManager.self)
				GoogleManager.self.IncreasementAchievement(GoogleManager.ENUM_ACHIEVE.RUN, _saveData.accRun);
		}
		get { return _saveData.accRun; }
	}

	/// <summary>
	/// FacebookPost, FacebookReview and GoogleReview are kept in the reserve slots r1 to r3 of the
	/// save record, which lets them travel with cloud saves.
	/// </summary>
	public int FacebookPost {
		set { _saveData.r1 = value; }
		get { return _saveData.r1; }
	}
	
	public int FacebookReview {
		set { _saveData.r2 = value; }
		get { return _saveData.r2; }
	}
	
	public int GoogleReview {
		set { _saveData.r3 = value; }
		get { return _saveData.r3; }
	}
	
	/// <summary>
	/// The chosen model is recorded as the last model only when IsUpgradedCar accepts the viewed
	/// car against the new value, which needs a purchased car whose grade is at least that value.
	/// With grade 2, setting 3 changes selectModel but leaves lastmodel alone.
	/// </summary>
	public int SelectModel {
		set {
			selectModel = value;
			if (IsUpgradedCar(myCarTempID)) {
				selectModelLast = selectModel;
				_saveData.lastmodel = selectModelLast;
			}
		}
		get { return selectModel; }
	}
	
	public int MissionNumber {
		set { missionNumber = value; }
		get { return missionNumber; }
	}
	
	/// <summary>
	/// Once RunMainLogic reports a run level above 1, the getter returns 6 whatever is stored. That
	/// is the same value tutoriaSkip forces in Awake.
	/// </summary>
	public int TutorialStep {
		set {
			tutorialStep = value;
			PlayerPrefs.SetInt("TutorialStep", tutorialStep);
		}
		get { 
			if (RunMainLogic.self.runLevel > 1) return 6;
			return tutorialStep;
		}
	}
	
	public int VibrateActive {
		set {
			vibrateActive = value;
			PlayerPrefs.SetInt("VibrateActive", vibrateActive);
		}
		get { return vibrateActive; }
	}
	
	public float SoundBGM {
		set {
			soundBGM = value;
			PlayerPrefs.SetFloat("SoundBGM", soundBGM);
		}
		get { return soundBGM; }
	}

	public float SoundFX {
		set {
			soundFX = value;
			PlayerPrefs.SetFloat("SoundFX", soundFX);
		}
		get { return soundFX; }
	}
	
	public float SwipeSensitivity {
		set {
			swipeSensitivity = value;
			PlayerPrefs.SetFloat("SwipeSensitivity", swipeSensitivity);
		}
		get { return swipeSensitivity; }
	}

	public TITLE_STATUS CurTitleStatus {
		get { return curTitleStatus; }
	}

	public string StrCurTitleStatus {
		get { return strCurTitleStatus; }
	}

	public float MaxValTitleStatusSlide {
		get { return maxValTitleStatusSlide; }
	}

	public float MinValTitleStatusSlide {
		get { return minValTitleStatusSlide; }
	}
	
	// Singleton Instance
	public static AppGlobal _self = null;
	
	/// <summary>
	/// Holds the first instance that ran Awake; Awake destroys any later copy, so other scripts
	/// reach shared state through this.
	/// </summary>
	public static AppGlobal self
	{
		get {
			return _self;
		}
		set {
			_self = value;
		}
	}
	
	/// <summary>
	/// Only this many cars are loaded from PlayerPrefs, checked by the getters and given rows in
	/// carInfo. MAX_SAVECAR sets how many slots myCar and the save record have.
	/// </summary>
	public readonly int maxcar = 6;
	/// <summary>
	/// Upper bound for each per-car stat level. The Max getters assume it, and the NextLevel
	/// previews clamp to it.
	/// </summary>
	private readonly int MAX_LVSTAT = 5;
	public readonly int MAX_LEVEL = 10;
	public readonly int MAX_GRADE = 5;

	public const int MAX_CAR = 6;
	public const int MAX_SAVECAR0 = 3;
	public const int MAX_SAVECAR = 15;
	public const int MAX_MISSION = 9;

	[HideInInspector]
	public string _os;
	[HideInInspector]
	public static string _resourcePath, _documentPath;
	[HideInInspector]
	public int controllerType;
	
	public bool playPrefReset;
	public bool tutorialPrefReset;
	public bool tutoriaSkip;
	public bool missionSkip;
	public bool nodieForTest;
	public bool guestLogin;
	public bool continuePlay;
	public bool isCompleteLogin;
		
	/// <summary>
	/// Older cloud format; it is filled only when the newer record fails to deserialize.
	/// </summary>
	private SaveData  _saveData0 = new SaveData();
	/// <summary>
	/// Current save record. It doubles as live storage for fields kept nowhere else, such as
	/// lastcar, lastmodel, the accumulated totals and the mission steps.
	/// </summary>
	private SaveData1 _saveData = new SaveData1();

	/// <summary>
	/// Indexed [car][grade], so each car has MAX_GRADE static stat and price rows.
	/// </summary>
	public CarInfo[][] carInfo;
	/// <summary>
	/// myCarID is the owned car used for runs, upgrades and experience. myCarTempID is the car
	/// being viewed, which can be one not yet purchased.
	/// </summary>
	public int myCarID;
	public int myCarTempID;
	private int myGem;
	private int myCoin;
	[HideInInspector]
	public int myHeart;
	private int myShield;
	private int mySBooster;
	private int coinMultifly;
	private int boltGrade;
	private int boosterGrade;
	private int klaxonGrade;
	private int attCount;
	/// <summary>
	/// Starting from 1970 makes ElapsedDay very large until an attendance date is stored.
	/// </summary>
	private DateTime attendanceTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
	[HideInInspector]
	public Car[] myCar;
	[HideInInspector]
	public int selectModelLast;
	
	[HideInInspector]
	public int gameMode;
	[HideInInspector]
	public int resultDistance;
	[HideInInspector]
	public int resultBolt;

	[HideInInspector]
	public int resultTotalScoreBest;
	[HideInInspector]
	public int resultTotalScoreBestMaximum;
	[HideInInspector]
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt resultTotalScore = 0;
	[HideInInspector]
	public int resultCoin;
	[HideInInspector]
	public int missionCoin;
	[HideInInspector]
	public int resultExp;
	[HideInInspector]
	public int resultGem;

	[HideInInspector]
	public int eventTouchCount;
	
	/// <summary>
	/// -1 tells Awake to restore the model from the LastModel preference; any other inspector value
	/// is taken as given.
	/// </summary>
	public int selectModel = -1;
	
	/// <summary>
	/// A value of zero or more overrides the computed speed in GetCarSpeed; -1 turns that off.
	/// </summary>
	public float manualSpeed = -1.0f;
	
	private readonly int PriceGem50 = 50;
	
	public readonly float limitSpeed = 60.0f;
	public readonly float limitBattery = 100.0f;
	public readonly float limitTire = 200.0f;
	public readonly float limitMotor = 200.0f;
	public float batteryConsumeTime = 0.1f;
	public float motorConsumeTime = 0.1f;
	public float tireConsumeTime = 0.1f;
	[HideInInspector]
	public int[] challengeMission = new int[9];
	private int missionNumber;
	
	private int tutorialStep;
	
	[HideInInspector]
	public bool firstAssem;
	
	[HideInInspector]
	public int postGame;
	[HideInInspector]
	public int ratedGame;
	[HideInInspector]
	public int likedGame;
	
	private int vibrateActive = 1;
	private float soundBGM = 1.0f;
	private float soundFX = 1.0f;
	private float swipeSensitivity = 0.5f;

	/// <summary>
	/// Each entry is a running sum of per-level steps, exposed only through GetExpByLevel. For
	/// example, entry 4 is 280+350+490 = 1120.
	/// </summary>
	private int[] ExpByLevel = {0, 0, 280, 280 + 350, 280 + 350 + 490, 280 + 350 + 490 + 630, 280 + 350 + 490 + 630 + 770, 280 + 350 + 490 + 630 + 770 + 910, 280 + 350 + 490 + 630 + 770 + 910 + 1050, 280 + 350 + 490 + 630 + 770 + 910 + 1050 + 1190, 280 + 350 + 490 + 630 + 770 + 910 + 1050 + 1190 + 1330, 280 + 350 + 490 + 630 + 770 + 910 + 1050 + 1190 + 1330 + 1470, 280 + 350 + 490 + 630 + 770 + 910 + 1050 + 1190 + 1330 + 1470 + 1610, 280 + 350 + 490 + 630 + 770 + 910 + 1050 + 1190 + 1330 + 1470 + 1610 + 1750, 280 + 350 + 490 + 630 + 770 + 910 + 1050 + 1190 + 1330 + 1470 + 1610 + 1750 + 1890, 280 + 350 + 490 + 630 + 770 + 910 + 1050 + 1190 + 1330 + 1470 + 1610 + 1750 + 1890 + 2030};
	
	/// <summary>
	/// Indexed by level, each entry is the total experience needed to reach that level. UpdateExp
	/// compares the car's expTotal against it.
	/// </summary>
	private int[] ExpTotalByLevel = {0, 0, 280, 910, 2030, 3780, 6300, 9730, 14210, 19880, 26880, 35350, 45430, 57260, 70980, 86730};
	
	private TITLE_STATUS curTitleStatus;
	private string strCurTitleStatus;
	private float maxValTitleStatusSlide;
	private float minValTitleStatusSlide;
	private string strTitleStatusCheckCloudData;
	private string strTitleStatusCopyDataFromCloudToSG;
	private string strTitleStatusLoadSGData;
	private string strTitleStatusFinish;

	/// <summary>
	/// Progress-bar ranges for the loading stages, applied by SetTitleStatus.
	/// </summary>
	readonly float MIN_SLIDE_VAL_STATUS_CHECK_CLOUD_DATA = 0.0f;
	readonly float MAX_SLIDE_VAL_STATUS_CHECK_CLOUD_DATA = 0.3f;
	readonly float MIN_SLIDE_VAL_STATUS_COPY_DATA_FROM_CLOUD_TO_SG = 0.3f;
	readonly float MAX_SLIDE_VAL_STATUS_COPY_DATA_FROM_CLOUD_TO_SG = 0.6f;
	readonly float MIN_SLIDE_VAL_STATUS_LOAD_SG_DATA = 0.6f;
	readonly float MAX_SLIDE_VAL_STATUS_LOAD_SG_DATA = 0.9f;
	readonly float MIN_SLIDE_VAL_STATUS_FINISH = 1.0f;

	void Awake() {
		// The reset runs before any value is read, so this launch already sees defaults.
		if (playPrefReset)
			PlayerPrefs.DeleteAll();
		if (tutorialPrefReset)
			PlayerPrefs.DeleteKey("TutorialStep");
		Application.targetFrameRate = 40;
		// A duplicate destroys its own object and returns before loading anything, so the kept
		// instance's state is never overwritten.
		if( _self == null ) {
			_self = this;
			DontDestroyOnLoad(gameObject);
		}
		else {
			Destroy( this.gameObject );
			return;
		}
		isCompleteLogin = false;
		_os = Application.platform.ToString();
		_resourcePath = Application.dataPath;
		_documentPath = Application.persistentDataPath;
		
		// Each PlayerPrefs read falls back to the given default when the key is missing.
		myGem = PlayerPrefs.GetInt("gem", 0);
		myCoin = PlayerPrefs.GetInt("coin", 0);
		myShield = PlayerPrefs.GetInt("shield", 0);
		mySBooster = PlayerPrefs.GetInt("sbooster", 0);
		// This goes through the SelectModel property, so the model check runs before myCar has
		// been built.
		if (selectModel == -1)
			SelectModel = selectModelLast = PlayerPrefs.GetInt("LastModel", 0);
		else
			selectModelLast = selectModel;
		
		coinMultifly = PlayerPrefs.GetInt("coinMultifly", 1);
		boltGrade = PlayerPrefs.GetInt("boltGrade", 0);
		boosterGrade = PlayerPrefs.GetInt("boosterGrade", 0);
		klaxonGrade = PlayerPrefs.GetInt("klaxonGrade", 0);

		// missionSkip jumps to 9, which matches MAX_MISSION.
		missionNumber = missionSkip ? 9 : PlayerPrefs.GetInt("MissionNumber", 0);

		tutorialStep = tutoriaSkip ? 6 : PlayerPrefs.GetInt("TutorialStep", 0);
		// A stored tutorial step of 4 is loaded as 3, so that step is replayed on the next launch.
		if (tutorialStep == 4) tutorialStep = 3;
		
		vibrateActive = PlayerPrefs.GetInt("VibrateActive", 1);
		soundBGM = PlayerPrefs.GetFloat("SoundBGM", 1.0f);
		soundFX = PlayerPrefs.GetFloat("SoundFX", 1.0f);
		swipeSensitivity = PlayerPrefs.GetFloat("SwipeSensitivity", 0.5f);

		resultTotalScoreBest = PlayerPrefs.GetInt("BestScore", 0);
		resultTotalScoreBestMaximum = PlayerPrefs.GetInt("BestScoreMaximum", 0);

		postGame = PlayerPrefs.GetInt("FacebookPostGame", 0);
		ratedGame = PlayerPrefs.GetInt("GoogleRateGame", 0);
		likedGame = PlayerPrefs.GetInt("FacebookLikeGame", 0);

		controllerType = PlayerPrefs.GetInt("PlayControllerType", 0);
		gameMode = PlayerPrefs.GetInt("GameMode", 0);
		// Builds every car/grade combination; CarInfo(i, j) supplies the static stats and prices
		// for car i at grade j.
		carInfo = new CarInfo[maxcar][];
		for (int i = 0; i < maxcar; ++i) {
			carInfo[i] = new CarInfo[this.MAX_GRADE];
			for (int j = 0; j < MAX_GRADE; ++j) {
				carInfo[i][j] = new CarInfo(i, j);
			}
		}
		// All 15 slots get a Car object so saving and cloud copying never meet an empty slot, but
		// only the first maxcar are filled from PlayerPrefs.
		myCar = new Car[MAX_SAVECAR];
		for (int i = 0; i < MAX_SAVECAR; ++i) {
			myCar[i] = new Car();
			if (i < maxcar)
				InitCar(i);
		}
		// This applies only when the inspector left both IDs at -1. A missing or out-of-range
		// LastCar picks the first purchased car. If no car is purchased, car 0 is used.
		if (myCarTempID == -1 && myCarID == -1) {
			int lastCar = PlayerPrefs.GetInt("LastCar", -1);
			if (lastCar == -1 || lastCar >= maxcar) {
				for (int i = 0; i < maxcar; ++i) {
					if (myCar[i].purchased == 1) {
						myCarID = i;
						myCarTempID = i;
						break;
					}
				}
				if (myCarTempID == -1)
					myCarID = myCarTempID = 0;
			}
			else {
				myCarID = lastCar;
				myCarTempID = lastCar;
			}
		}

		// The texts are looked up once here, so later language changes do not update the loading
		// messages.
		strTitleStatusCheckCloudData = GetLocalizeStringByKey("TitleStatusCheckCloudData");
		strTitleStatusCopyDataFromCloudToSG = GetLocalizeStringByKey("TitleStatusCopyDataFromCloudToSG");
		strTitleStatusLoadSGData = GetLocalizeStringByKey("TitleStatusLoadSGData");
		strTitleStatusFinish = GetLocalizeStringByKey("TitleStatusFinish");
		// With NONE the status falls into the finish branch: the slide minimum becomes 1.0 and the
		// finish text is shown.
		SetTitleStatus(TITLE_STATUS.NONE);
	}

	// Use this for initialization
	void Start() {
		// Cleared before the SDK is set up, so only notifications from this session fill it.
		extraMessage = null;
		OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
	}
	
	static string extraMessage;
	
	// Gets called when the player opens the notification.
	private static void  HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
		print("GameControllerExample:HandleNotification");
		print(message);
		
		if (additionalData != null) {
			if (additionalData.ContainsKey("discount")) {
				extraMessage = (string)additionalData["discount"];
			}
			else if (additionalData.ContainsKey("bonusCredits")) {
				extraMessage = "BONUS CREDITS!";
			}
			else if (additionalData.ContainsKey("actionSelected")) {
				extraMessage = "Pressed ButtonId: " + additionalData["actionSelected"];
			}
		}
	}
	
	void report() {
		
	}

	/// <summary>
	/// Copies the decoded save record into the live fields. The mission number is only ever raised,
	/// so a cloud save with a lower mission number does not roll back local progress. The
	/// accumulated totals go through their properties so that achievement progress is reported
	/// again.
	/// </summary>
	void SetDataFromCloud() {
		myGem = _saveData.gem;
		myCoin = _saveData.coin;
		myShield = _saveData.shield;
		mySBooster = _saveData.sbooster;
		resultTotalScoreBest = _saveData.bestscore;
		coinMultifly = _saveData.coinMultifly;
		boltGrade = _saveData.boltGrade;
		boosterGrade = _saveData.boosterGrade;
		klaxonGrade = _saveData.klaxonGrade;
		attCount = _saveData.attCount;
		attendanceTime = _saveData.attendanceTime;
		if (_saveData.missionNumber > missionNumber) missionNumber = _saveData.missionNumber;
		AccumulatedRun = _saveData.accRun;
		AccumulatedAssem = _saveData.accAssem;

		// Only the first maxcar cars are taken from the record. Level 0 is raised to 1, and xlevel
		// is synced so CheckLevelup does not report the restored levels as new. An exception
		// reloads that car from PlayerPrefs and stops the loop.
		for (int i = 0; i < maxcar; ++i) {
			if (myCar[i] == null) break;

			try {
				myCar[i] = _saveData._car[i];
				if (myCar[i].level == 0) myCar[i].level = 1;
				myCar[i].xlevel = myCar[i].level;
			}
			catch (Exception e) {
				InitCar(i);
				Debug.Log(e.Message);
				break;
			}
		}
		
		// If the restored last car is not purchased, both IDs and the model go back to car 0,
		// model 0.
		myCarTempID = myCarID = _saveData.lastcar;
		selectModel = selectModelLast = _saveData.lastmodel;
		if (myCar[myCarID].purchased != 1) {
			myCarTempID = myCarID = 0;
			selectModel = selectModelLast = 0;
		}
	}
	
	/// <summary>
	/// Tries the current record first and accepts it only when v is 1. Otherwise the current record
	/// stays in place. If deserialization throws, including when the cast yields null and reading v
	/// fails, the same text is decoded again as the older SaveData. The second decode needs a fresh
	/// stream because the first one was already read. Its three cars fill slots 0 to 2, slots 3 to
	/// 14 take the current myCar entries, and CopySaveData maps the remaining fields. Either path
	/// ends in SetDataFromCloud. The stateMessage2 strings mark how far parsing got.
	/// </summary>
	public void OnParseDataFromCloud(string data) {
		GoogleManager.self.stateMessage2 = " OnParseDataFromCloud 0";
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream ms = new MemoryStream(Convert.FromBase64String(data));
		try {
			var loadedData = bf.Deserialize(ms) as SaveData1;
			if (loadedData.v == 1) {
				_saveData = loadedData;
				GoogleManager.self.stateMessage2 = " OnParseDataFromCloud 0-1";
			}
			else
				GoogleManager.self.stateMessage2 = " OnParseDataFromCloud 1";
		}
		catch (Exception e) {
			GoogleManager.self.stateMessage2 = " OnParseDataFromCloud 3";
			ms = new MemoryStream(Convert.FromBase64String(data));
			_saveData0 = bf.Deserialize(ms) as SaveData;
			int i = 0;
			for (; i < _saveData0._carInfo.Length; ++i) {
				_saveData._car[i] = _saveData0._carInfo[i];
			}
			for (; i < _saveData._car.Length; ++i) {
				_saveData._car[i] = myCar[i];
			}
			
			CopySaveData(_saveData0);
			Debug.Log(e.Message);
		}
		GoogleManager.self.stateMessage2 = " OnParseDataFromCloud 0-2";
		SetDataFromCloud();
		GoogleManager.self.stateMessage2 = " OnParseDataFromCloud 0-3";
	}
	
	public void SaveDataToSG() {
		// v = 1 is the marker OnParseDataFromCloud checks to accept this layout when the data is
		// read back.
		_saveData.v = 1;
		_saveData.gem = myGem;
		_saveData.coin = myCoin;
		_saveData.shield = myShield;
		_saveData.sbooster = mySBooster;
		_saveData.bestscore = resultTotalScoreBest;
		_saveData.coinMultifly = coinMultifly;
		_saveData.boltGrade = boltGrade;
		_saveData.boosterGrade = boosterGrade;
		_saveData.klaxonGrade = klaxonGrade;
		_saveData.attCount = attCount;
		_saveData.attendanceTime = attendanceTime;
		_saveData.missionNumber = missionNumber;
		// All 15 slots are written, although only the first maxcar are ever loaded back by
		// SetDataFromCloud.
		for (int i = 0; i < MAX_SAVECAR; ++i)
			_saveData._car[i] = myCar[i];
		
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream ms = new MemoryStream();
		bf.Serialize(ms, _saveData);
		string saveData = Convert.ToBase64String(ms.GetBuffer());
		GoogleManager.self.SaveSGData(saveData);
	}

	/// <summary>
	/// AccumulatedRun++ counts the run and reports achievement progress. In PITIN mode, a score
	/// above 10,000,000 below run level 7, or above 5,000,000 below run level 5, is set to 0 before
	/// it is submitted or compared. For example, 6,000,000 at level 4 becomes 0, but at level 5 it
	/// is kept.
	/// </summary>
	public void CalcDalligoResult(RunMainLogic.RUSH_MODE mode, int runLevel) {
		AccumulatedRun++;
		if (resultTotalScore > 10000000 && mode == RunMainLogic.RUSH_MODE.PITIN && runLevel < 7) {
			resultTotalScore = 0;
		}
		else if (resultTotalScore > 5000000 && mode == RunMainLogic.RUSH_MODE.PITIN && runLevel < 5) {
			resultTotalScore = 0;
		}
		
		if (GoogleManager.self) GoogleManager.self.SummitScore(resultTotalScore);

		if (resultTotalScore > resultTotalScoreBest) {
			resultTotalScoreBest = resultTotalScore;
			_saveData.bestscore = resultTotalScore;
			if (FacebookManager.self) FacebookManager.self.UpdateUserScore(resultTotalScore);
		}

		if (resultTotalScore > myCar[myCarID].bestScore) {
			myCar[myCarID].bestScore = resultTotalScore;
		}

		// Experience is 0.16% of the score, truncated: 100,000 gives 160. A stored Pitin
		// difficulty of 3 adds 30% to both experience and coins, so 160 becomes 160 + 48 = 208.
		resultExp = (int)(resultTotalScore * 0.0016f);
		int pitinValue = PlayerPrefs.GetInt("Pitin Difficult", 0);
		if(pitinValue > 0)	{
			resultExp += (int)(resultExp * ((float)pitinValue / 10.0f));
			resultCoin += (int)(resultCoin * ((float)pitinValue / 10.0f));
		}

		UpdateExp(myCarID, resultExp);
		
		// Random.Range with int bounds excludes 100, so 10 of the 100 outcomes give a gem: a 10%
		// chance.
		int rand = UnityEngine.Random.Range(0, 100);
		if (rand < 10) {
			resultGem = 1;
			AddGem(resultGem);
		}

		// Assigning through MyCoin saves the whole state, and that save also writes the gem and
		// experience changes made above, even when resultCoin is 0.
		MyCoin += resultCoin;

		SaveToPlayPrefs(myCarID);
	}
	
	/// <summary>
	/// Uses its own best score, written straight to PlayerPrefs. There is no score cap and no Pitin
	/// bonus.
	/// </summary>
	public void CalcDalligoResultMaximum() {
		AccumulatedRun++;
		if (resultTotalScore > resultTotalScoreBestMaximum) {
			PlayerPrefs.SetInt("BestScoreMaximum", resultTotalScore);
			resultTotalScoreBestMaximum = resultTotalScore;
		}

		resultExp = (int)(resultTotalScore * 0.0016f);

		UpdateExp(myCarID, resultExp);
		
		int rand = UnityEngine.Random.Range(0, 100);
		if (rand < 10) {
			resultGem = 1;
			AddGem(resultGem);
		}
		
		MyCoin += resultCoin;
		
		SaveToPlayPrefs(myCarID);
	}
	
	/// <summary>
	/// The experience rate is higher here, 0.2% of the score: 100,000 gives 200. There is no
	/// best-score tracking.
	/// </summary>
	public void CalcDalligoResultBattle() {
		AccumulatedRun++;
		
		resultExp = (int)(resultTotalScore * 0.002f);
		UpdateExp(myCarID, resultExp);
		
		int rand = UnityEngine.Random.Range(0, 100);
		if (rand < 10) {
			resultGem = 1;
			AddGem(resultGem);
		}
		
		MyCoin += resultCoin;
		
		SaveToPlayPrefs(myCarID);
	}

	public int GetExpByLevel(int level) {
		return ExpByLevel[level];
	}

	public int GetCarLevel() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		return myCar[myCarID].level;
	}

	public int GetCarMaxLevel() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		// Takes the level cap from the car's current grade row in carInfo.
		return carInfo[myCarID][myCar[myCarID].grade].maxLevel;
	}

	public int GetCarMaxLevelByNextGrade() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		// Reads the grade+1 column, so the car must be below its last grade; each row has only
		// MAX_GRADE entries.
		return carInfo[myCarID][myCar[myCarID].grade + 1].maxLevel;
	}

	public int GetCarExp() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		return myCar[myCarID].exp;
	}
	
	public int GetCarExpTotal() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		return myCar[myCarID].expTotal;
	}

	public float GetCarBoosterTime() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		// The base is 5 seconds plus one per booster grade: grade 2 gives 7.
		return 5.0f + BoosterGrade;
	}

	public float GetCarTire() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		Car car = myCar[myCarID];
		// Each stat is the grade's base plus the stat level times the grade's step: base 40, step
		// 2, level 3 gives 46. The Temp variants compute the same for myCarTempID, and the
		// overloads with index and grade assume MAX_LVSTAT.
		return self.carInfo[myCarID][car.grade].tire + car.lvTire * self.carInfo[myCarID][car.grade].incTire;
	}
	
	public float GetCarTire(int index, int grade) {
		return self.carInfo[index][grade].tire + MAX_LVSTAT * self.carInfo[index][grade].incTire;
	}

	public float GetTempCarTire() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		Car car = myCar[myCarTempID];
		return self.carInfo[myCarTempID][car.grade].tire + car.lvTire * self.carInfo[myCarTempID][car.grade].incTire;
	}

	public float GetCarMotor() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		Car car = myCar[myCarID];
		return self.carInfo[myCarID][car.grade].motor + car.lvMotor * self.carInfo[myCarID][car.grade].incMotor;		
	}
	
	public float GetCarMotor(int index, int grade) {
		return self.carInfo[index][grade].motor + MAX_LVSTAT * self.carInfo[index][grade].incMotor;
	}

	public float GetTempCarMotor() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		Car car = myCar[myCarTempID];
		return self.carInfo[myCarTempID][car.grade].motor + car.lvMotor * self.carInfo[myCarTempID][car.grade].incMotor;
	}

	public float GetTempCarCurGradeMotor() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		int grade = myCar[myCarTempID].grade;
		return carInfo[myCarTempID][grade].motor;
	}

	public float GetTempCarNextGradeMotor() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		int grade = myCar[myCarTempID].grade;
		return carInfo[myCarTempID][grade + 1].motor;
	}

	public float GetTempCarCurGradeTire() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		int grade = myCar[myCarTempID].grade;
		return carInfo[myCarTempID][grade].tire;
	}
	
	public float GetTempCarNextGradeTire() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		int grade = myCar[myCarTempID].grade;
		// Unlike the other next-grade getters, this one adds one incTire step to the next grade's
		// base.
		return carInfo[myCarTempID][grade + 1].tire + carInfo[myCarTempID][grade + 1].incTire;
	}

	public float GetCarMaxTire() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		Car car = myCar[myCarID];
		// Each Max getter assumes the stat is at MAX_LVSTAT: base 40, step 2 gives 50.
		return self.carInfo[myCarID][car.grade].tire + MAX_LVSTAT * self.carInfo[myCarID][car.grade].incTire;
	}
	
	public float GetCarMaxMotor() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		Car car = myCar[myCarID];
		return self.carInfo[myCarID][car.grade].motor + MAX_LVSTAT * self.carInfo[myCarID][car.grade].incMotor;
	}

	public float GetCarBattery() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		Car car = myCar[myCarID];
		return self.carInfo[myCarID][car.grade].battery + car.lvBattery * self.carInfo[myCarID][car.grade].incBattery;
	}
	
	public float GetCarBattery(int index, int grade) {
		return self.carInfo[index][grade].battery + MAX_LVSTAT * self.carInfo[index][grade].incBattery;
	}

	public float GetTempCarBattery() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		Car car = myCar[myCarTempID];
		return self.carInfo[myCarTempID][car.grade].battery + car.lvBattery * self.carInfo[myCarTempID][car.grade].incBattery;
	}
	
	public float GetTempCarCurGradeBattery() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		int grade = myCar[myCarTempID].grade;
		return carInfo[myCarTempID][grade].battery;
	}
	
	public float GetTempCarNextGradeBattery() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		int grade = myCar[myCarTempID].grade;
		return carInfo[myCarTempID][grade + 1].battery;
	}

	public float GetCarMaxBattery() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		Car car = myCar[myCarID];
		return self.carInfo[myCarID][car.grade].battery + MAX_LVSTAT * self.carInfo[myCarID][car.grade].incBattery;
	}

	public float GetCarSpeed() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		// When manualSpeed is set, it wins over the car's stats, but only when myCarID is in
		// range.
		if (manualSpeed >= 0) return manualSpeed;
		Car car = myCar[myCarID];
		return self.carInfo[myCarID][car.grade].speed + car.lvSpeed * self.carInfo[myCarID][car.grade].incSpeed;
	}
	
	public float GetTempCarSpeed() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		Car car = myCar[myCarTempID];
		return self.carInfo[myCarTempID][car.grade].speed + car.lvSpeed * self.carInfo[myCarTempID][car.grade].incSpeed;
	}
	
	public float GetCarSpeedForMaximum(int index, int grade) {
		return self.carInfo[index][grade].speed + MAX_LVSTAT * self.carInfo[index][grade].incSpeed;
	}
	
	public float GetCarSpeedForBattle(int index, int grade, int lvstat) {
		return self.carInfo[index][grade].speed + lvstat * self.carInfo[index][grade].incSpeed;
	}
	
	public float GetTempCarCurGradeSpeed() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		int grade = myCar[myCarTempID].grade;
		return carInfo[myCarTempID][grade].speed;
	}
	
	public float GetTempCarNextGradeSpeed() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		int grade = myCar[myCarTempID].grade;
		return carInfo[myCarTempID][grade + 1].speed;
	}
	
	public float GetCarMaxSpeed() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		Car car = myCar[myCarID];
		return self.carInfo[myCarID][car.grade].speed + MAX_LVSTAT * self.carInfo[myCarID][car.grade].incSpeed;
	}
	
	/// <summary>
	/// Previews one level up, clamped to MAX_LVSTAT, so a stat already at 5 previews its current
	/// value.
	/// </summary>
	public float GetTempCarNextLevelSpeed() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		int lvSpeed = myCar[myCarTempID].lvSpeed + 1;
		if (lvSpeed > MAX_LVSTAT) lvSpeed = MAX_LVSTAT;
		int grade = myCar[myCarTempID].grade;
		return carInfo[myCarTempID][grade].speed + lvSpeed * carInfo[myCarTempID][grade].incSpeed;
	}
	
	public float GetTempCarNextLevelBattery() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		int lvBattery = myCar[myCarTempID].lvBattery + 1;
		if (lvBattery > MAX_LVSTAT) lvBattery = MAX_LVSTAT;
		int grade = myCar[myCarTempID].grade;
		return carInfo[myCarTempID][grade].battery + lvBattery * carInfo[myCarTempID][grade].incBattery;
	}
	
	public float GetTempCarNextLevelTire() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		int lvTire = myCar[myCarTempID].lvTire + 1;
		if (lvTire > MAX_LVSTAT) lvTire = MAX_LVSTAT;
		int grade = myCar[myCarTempID].grade;
		return carInfo[myCarTempID][grade].tire + lvTire * carInfo[myCarTempID][grade].incTire;
	}
	
	public float GetTempCarNextLevelMotor() {
		if (myCarTempID < 0 || myCarTempID >= maxcar) return 0;
		int lvMotor = myCar[myCarTempID].lvMotor + 1;
		if (lvMotor > MAX_LVSTAT) lvMotor = MAX_LVSTAT;
		int grade = myCar[myCarTempID].grade;
		return carInfo[myCarTempID][grade].motor + lvMotor * carInfo[myCarTempID][grade].incMotor;
	}
	
	public int GetCarGrade(int index) {
		if (index < 0 || index >= maxcar) return 0;
		return myCar[index].grade;
	}

	public int GetCarGrade() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		return myCar[myCarID].grade;
	}
	
	public int GetCarLvSpeed() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		return myCar[myCarID].lvSpeed;
	}

	public int GetCarLvBattery() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		return myCar[myCarID].lvBattery;
	}

	public int GetCarLvTire() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		return myCar[myCarID].lvTire;
	}

	public int GetCarLvMotor() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		return myCar[myCarID].lvMotor;
	}

	public int GetCarPriceByCoin(int index) {
		if (index < 0 || index >= maxcar) return 0;
		int grade = myCar[index].grade;
		return carInfo[index][grade].priceCoin;
	}
	
	public int GetCarUpgradePriceByCoin(int index) {
		// Both upgrade prices come from the next grade's row. UpgradeCarByCoin and UpgradeCarByGem
		// charge the same row, because UpgradeCar raises the grade before the price is read.
		int grade = myCar[index].grade + 1;
		return carInfo[index][grade].priceCoin;
	}

	public int GetCarUpgradePriceByGem(int index) {
		int grade = myCar[index].grade + 1;
		return carInfo[index][grade].priceGem;
	}

	public int GetCarBestScore() {
		return myCar[myCarID].bestScore;
	}
	
	/// <summary>
	/// A car that is not purchased only becomes the viewed car. A purchased one also becomes the
	/// active car and resets the stored last model to 0. selectModel is set on the field, so the
	/// SelectModel setter logic does not run.
	/// </summary>
	public void SetSelectedMyCar(int index) {
		myCarTempID = index;
		if (myCar[index].purchased == 1) {
			myCarID = index;
			selectModelLast = 0;
			_saveData.lastcar = index;
			_saveData.lastmodel = 0;
		}
		selectModel = 0;
	}

	public bool IsPurchasedCar(int index) {
		if (index < 0 || index >= maxcar) return false;
		return myCar[index].purchased == 1;
	}
	
	public bool IsUpgradedCar(int index) {
		// Returns false when the car's grade is below the currently selected model, so an
		// unreached model never counts.
		if (index < 0 || index >= maxcar || myCar[index].grade < selectModel) return false;
		return myCar[index].purchased == 1;
	}

	public bool CanPurchaseCarByCoin(int index) {
		int grade = myCar[index].grade;
		return myCoin >= carInfo[index][grade].priceCoin;
	}
	
	public bool CanPurchaseCarByGem(int index) {
		int grade = myCar[index].grade;
		return myGem >= carInfo[index][grade].priceGem;
	}

	/// <summary>
	/// Always charges the grade-0 coin price unless free is set. Level and xlevel start equal at 1,
	/// so no level-up is reported for a new car. The MyCoin assignment saves; a free purchase does
	/// not save here.
	/// </summary>
	public void BuyCarByCoin(int index, bool free = false) {
		myCarTempID = myCarID = index;
		selectModel = selectModelLast = 0;
		_saveData.lastcar = index;
		_saveData.lastmodel = 0;
		myCar[index].purchased = 1;
		myCar[index].level = 1;
		myCar[index].xlevel = 1;
		if (!free)
			MyCoin -= carInfo[index][0].priceCoin;
	}
	
	public bool CanUpgradeCarByCoin(int index) {
		int grade = myCar[index].grade + 1;
		// Returns false when the next grade would reach MAX_GRADE, so a car at grade 4 cannot
		// upgrade.
		if (grade >= MAX_GRADE) return false;
		return myCoin >= carInfo[index][grade].priceCoin;
	}
	
	public bool CanUpgradeCarByGem(int index) {
		int grade = myCar[index].grade + 1;
		if (grade >= MAX_GRADE) return false;
		return myGem >= carInfo[index][grade].priceGem;
	}
	
	public bool CanUpgradeCarByLevel() {
		// Upgrading by level requires the active car to have reached its current grade's level
		// cap.
		return myCar[myCarID].level >= carInfo[myCarID][myCar[myCarID].grade].maxLevel;
	}

	public void UpgradeCarByCoin(int index) {
		UpgradeCar(index);
		selectModelLast = selectModel;
		// Setting the coins saves the state, so the new grade and its reset stat levels are stored
		// together with the payment.
		MyCoin -= carInfo[index][myCar[index].grade].priceCoin;
	}

	public void UpgradeCarByGem(int index) {
		UpgradeCar(index);
		selectModelLast = selectModel;
		MyGem -= carInfo[index][myCar[index].grade].priceGem;
	}
	
	/// <summary>
	/// Returns how many levels were gained since the last call and marks them as seen: level 4 with
	/// xlevel 2 returns 2, and a second call returns 0. A car whose new level is 1 reports 0.
	/// </summary>
	public int CheckLevelup() {
		if (myCarID < 0 || myCarID >= maxcar) return 0;
		if (myCar[myCarID].level > myCar[myCarID].xlevel) {
			var levelsGained = myCar[myCarID].level - myCar[myCarID].xlevel;
			myCar[myCarID].xlevel = myCar[myCarID].level;
			if (myCar[myCarID].level > 1) return levelsGained;
		}
		return 0;
	}
	
	public bool CanBuyCoinMultifly() {
		return myGem >= PriceGem50;
	}
	
	public void BuyCoinMultifly() {
		// Sets the multiplier to 2 rather than adding to it, so buying again only costs gems.
		CoinMultifly = 2;
		MyGem -= PriceGem50;
	}
	
	/// <summary>
	/// Each Buy...Upgrade raises its counter before the MyCoin assignment saves, so the new level
	/// is stored in the same save. Nothing here checks the bounds, so callers must keep the levels
	/// within range.
	/// </summary>
	public void BuyBoltUpgrade(int price) {
		BoltGrade++;
		MyCoin -= price;
	}
	
	public void BuyBoosterUpgrade(int price) {
		BoosterGrade++;
		MyCoin -= price;
	}

	public void BuyKlaxonUpgrade(int price) {
		KlaxonGrade++;
		MyCoin -= price;
	}

	public void BuySpeedUpgrade(int price) {
		myCar[myCarID].lvSpeed++;
		MyCoin -= price;
	}

	public void BuyBatteryUpgrade(int price) {
		myCar[myCarID].lvBattery++;
		MyCoin -= price;
	}

	public void BuyTireUpgrade(int price) {
		myCar[myCarID].lvTire++;
		MyCoin -= price;
	}
	
	public void BuyMotorUpgrade(int price) {
		myCar[myCarID].lvMotor++;
		MyCoin -= price;
	}

	/// <summary>
	/// FileMode.Create truncates any existing file, so each write replaces the whole content.
	/// </summary>
	public void writeStringToFile(string str, string filename) {
		string path = pathForDocumentsFile(filename);
		FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write);
		
		StreamWriter sw = new StreamWriter(fs);
		
		sw.WriteLine(str);
		
		sw.Close();
		fs.Close();
	}
	
	/// <summary>
	/// Reads only the first line. A missing file gives null.
	/// </summary>
	public string readStringFromFile(string filename) {
		string path = pathForDocumentsFile(filename);
		if (File.Exists(path)) {
			FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
			StreamReader sr = new StreamReader(fs);
			
			string str = null;
			str = sr.ReadLine();
			
			sr.Close();
			fs.Close();
			
			return str;
		}
		return null;
	}
	
	/// <summary>
	/// On iOS the path drops the last five characters of dataPath and the final path segment, then
	/// goes into Documents. On Android it uses the parent of persistentDataPath, and elsewhere the
	/// parent of dataPath. For example, "/x/y/z" becomes "/x/y" joined with the file name.
	/// </summary>
	public string pathForDocumentsFile(string filename) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			string tmpPath = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
			tmpPath = tmpPath.Substring(0, tmpPath.LastIndexOf('/'));
			return Path.Combine(Path.Combine(tmpPath, "Documents"), filename);
		}
		else if (Application.platform == RuntimePlatform.Android) {
			string tmpPath = Application.persistentDataPath;
			tmpPath = tmpPath.Substring(0, tmpPath.LastIndexOf('/'));
			return Path.Combine(tmpPath, filename);
		}
		else {
			string tmpPath = Application.dataPath;
			tmpPath = tmpPath.Substring(0, tmpPath.LastIndexOf('/'));
			return Path.Combine(tmpPath, filename);
		}
	}

	IEnumerator LoadWWW(string url) {
		WWW m_get = new WWW(url);
		yield return m_get;
	}
	
	/// <summary>
	/// Keys are "Car" plus the index plus the field name, for example "Car2lvSpeed". Level is reset
	/// to 1 so that UpdateExp(index, 0) rebuilds it from the stored expTotal; xlevel then matches,
	/// so no level-up is reported.
	/// </summary>
	void InitCar(int index) {
		myCar[index].level = 1;

		string key = "Car" + index.ToString();
		myCar[index].grade = PlayerPrefs.GetInt (key+"grade", 0);
		myCar[index].expTotal = PlayerPrefs.GetInt (key+"expTotal", 0);
		myCar[index].purchased = PlayerPrefs.GetInt (key+"purchased", 0);
		myCar[index].bestScore = PlayerPrefs.GetInt(key + "bestscore", 0);
		myCar[index].lvSpeed = PlayerPrefs.GetInt (key+"lvSpeed", 0);
		myCar[index].lvBattery = PlayerPrefs.GetInt (key+"lvBattery", 0);
		myCar[index].lvTire = PlayerPrefs.GetInt (key+"lvTire", 0);
		myCar[index].lvMotor = PlayerPrefs.GetInt (key+"lvMotor", 0);
		
		UpdateExp(index, 0);
		myCar[index].xlevel = myCar[index].level;
	}
	
	/// <summary>
	/// A new grade starts every stat level back at 0.
	/// </summary>
	void UpgradeCar(int index) {
		myCar[index].grade++;
		myCar[index].lvSpeed = 0;
		myCar[index].lvBattery = 0;
		myCar[index].lvTire = 0;
		myCar[index].lvMotor = 0;
	}

	void SaveToPlayPrefs(int index) {
	}
	
	/// <summary>
	/// A car already at its grade cap gets its exp zeroed and gains nothing. Otherwise expTotal
	/// grows, and if it passes the next threshold the level climbs one step per threshold reached,
	/// up to maxLevel. Trace from level 1, expTotal 0, adding 1000: it reaches level 2 with exp
	/// 720, then level 3 with exp 90, and stops because 2030 &gt; 1000. When the threshold is not
	/// reached, the gain is added to exp, the progress within the level.
	/// </summary>
	void UpdateExp(int index=0, int incExp=0) {
		Car car = myCar[index];
		if (car.level >= this.carInfo[index][car.grade].maxLevel) {
			incExp = 0;
			car.exp = 0;
			return;
		}
		
		car.expTotal = car.expTotal + incExp;
		if (car.expTotal >= ExpTotalByLevel[car.level + 1]) {
			int maxLevel = this.carInfo[index][car.grade].maxLevel;
			for (int i = car.level + 1; i <= maxLevel; ++i) {
				if (ExpTotalByLevel[i] > car.expTotal) {
					break;
				}
				car.level++;
				car.exp = car.expTotal - ExpTotalByLevel[car.level];
			}
			if (car.level >= maxLevel) {
				incExp = 0;
				car.exp = 0;
			}
		}
		else {
			car.exp = car.exp + incExp;
		}
	}
	
	/// <summary>
	/// Only indexes 0 to 8 map to m0 to m8; any other index returns 0. The steps live in the save
	/// record and persist with the next save.
	/// </summary>
	public int MissionStep(int index) {
		switch (index) {
		case 0:
			return _saveData.m0;
		case 1:
			return _saveData.m1;
		case 2:
			return _saveData.m2;
		case 3:
			return _saveData.m3;
		case 4:
			return _saveData.m4;
		case 5:
			return _saveData.m5;
		case 6:
			return _saveData.m6;
		case 7:
			return _saveData.m7;
		case 8:
			return _saveData.m8;
		}
		return 0;
	}
	
	/// <summary>
	/// An index outside 0 to 8 is ignored. Nothing is saved here.
	/// </summary>
	public void MissionStepIncrease(int index) {
		switch (index) {
		case 0:
			_saveData.m0++;
			break;
		case 1:
			_saveData.m1++;
			break;
		case 2:
			_saveData.m2++;
			break;
		case 3:
			_saveData.m3++;
			break;
		case 4:
			_saveData.m4++;
			break;
		case 5:
			_saveData.m5++;
			break;
		case 6:
			_saveData.m6++;
			break;
		case 7:
			_saveData.m7++;
			break;
		case 8:
			_saveData.m8++;
			break;
		}
	}

	public void UpdateAttendanceTime() {
		// The time is set to local midnight, so only the date counts.
		attendanceTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 
			0, 0, 0);
	}

	public int ElapsedDay {
		// Counts calendar days, not 24-hour spans: attendance yesterday at 23:00 gives 1 this
		// morning.
		get { return (DateTime.Now.Date - attendanceTime.Date).Days; }
	}

	/// <summary>
	/// The three loading stages fill 0 to 0.3, 0.3 to 0.6 and 0.6 to 0.9. Any other status sets the
	/// minimum to 1.0 and the finish text but leaves the maximum unchanged.
	/// </summary>
	public void SetTitleStatus(TITLE_STATUS titleStatus) {
		curTitleStatus = titleStatus;

		if (titleStatus == TITLE_STATUS.CHECK_CLOUD_DATA) {
			minValTitleStatusSlide = MIN_SLIDE_VAL_STATUS_CHECK_CLOUD_DATA;
			maxValTitleStatusSlide = MAX_SLIDE_VAL_STATUS_CHECK_CLOUD_DATA;
			strCurTitleStatus = strTitleStatusCheckCloudData;
		}
		else if (titleStatus == TITLE_STATUS.COPY_DATA_FROM_CLOUD_TO_SG) {
			minValTitleStatusSlide = MIN_SLIDE_VAL_STATUS_COPY_DATA_FROM_CLOUD_TO_SG;
			maxValTitleStatusSlide = MAX_SLIDE_VAL_STATUS_COPY_DATA_FROM_CLOUD_TO_SG;
			strCurTitleStatus = strTitleStatusCopyDataFromCloudToSG;
		}
		else if (titleStatus == TITLE_STATUS.LOAD_SG_DATA) {
			minValTitleStatusSlide = MIN_SLIDE_VAL_STATUS_LOAD_SG_DATA;
			maxValTitleStatusSlide = MAX_SLIDE_VAL_STATUS_LOAD_SG_DATA;
			strCurTitleStatus = strTitleStatusLoadSGData;
		}
		else {
			minValTitleStatusSlide = MIN_SLIDE_VAL_STATUS_FINISH;
			strCurTitleStatus = strTitleStatusFinish;
		}
	}

	/// <summary>
	/// When focus is lost during a run scene, time freezes and the pause button gets a click. In
	/// the workbench scene, time freezes and Workbench.FocusOut is called. Regaining focus restores
	/// time and clicks the pause button again only in the run scenes.
	/// </summary>
	void OnApplicationFocus(bool focusStatus) {
		if (focusStatus == false) {
			if (Application.loadedLevelName.Equals("scene_dalligo") ||
			    Application.loadedLevelName.Equals("scene_dalligo_maximum")) {
				Time.timeScale = 0;
				RunMainLogic.self.pauseButton.SendMessage("OnClick");
			}
			else if(Application.loadedLevelName.Equals("scene_mandlgo")) {
				Time.timeScale = 0;
				Workbench.self.FocusOut();
			}
		}else {
			if (Application.loadedLevelName.Equals("scene_dalligo") ||
			    Application.loadedLevelName.Equals("scene_dalligo_maximum")) {
				Time.timeScale = 1;
				RunMainLogic.self.pauseButton.SendMessage("OnClick");
			}
		}
	}
	
	/// <summary>
	/// Pausing the app also clicks the pause button in run scenes and ends the analytics session;
	/// resuming starts a new session.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			if (Application.loadedLevelName.Equals("scene_dalligo") ||
			    Application.loadedLevelName.Equals("scene_dalligo_maximum")) {
				RunMainLogic.self.pauseButton.SendMessage("OnClick");
			}
			FlurryAndroidBinding.EndSession();
		}
		else {
			FlurryAndroidBinding.StartSession(null);
		}
	}
	
	void OnApplicationQuit() {
		FlurryAndroidBinding.EndSession();
	}
	
	void OnDestroy() {
		FlurryAndroidBinding.EndSession();
	}

	/// <summary>
	/// Maps the older save's field names onto the current record. Cars are copied separately by the
	/// caller.
	/// </summary>
	void CopySaveData(SaveData fromData) {
		_saveData.gem = fromData._gem;
		_saveData.coin = fromData._coin;
		_saveData.bestscore = fromData._bestscore;
		_saveData.lastcar = fromData._lastcar;
		_saveData.lastmodel = fromData._lastmodel;
		_saveData.shield = fromData._shield;
		_saveData.sbooster = fromData._sbooster;
		_saveData.coinMultifly = fromData.coinMultifly;
		_saveData.scoreMultifly = fromData.scoreMultifly;
		_saveData.boltGrade = fromData.boltGrade;
		_saveData.boosterGrade = fromData.boosterGrade;
		_saveData.klaxonGrade = fromData.klaxonGrade;
		_saveData.attCount = fromData.attendanceCount;
		_saveData.accCoin = fromData.accumulatedCoin;
		_saveData.accGem = fromData.accumulatedGem;
		_saveData.accRun = fromData.accumulatedRun;
		_saveData.accAssem = fromData.accumulatedAssem;
		_saveData.missionNumber = fromData.missionNumber;
		_saveData.m0 = fromData.mission0;
		_saveData.m1 = fromData.mission1;
		_saveData.m2 = fromData.mission2;
		_saveData.m3 = fromData.mission3;
		_saveData.m4 = fromData.mission4;
		_saveData.m5 = fromData.mission5;
		_saveData.m6 = fromData.mission6;
		_saveData.m7 = fromData.mission7;
		_saveData.m8 = fromData.mission8;
		_saveData.m8 = fromData.mission8;
		_saveData.m9 = fromData.mission9;
		_saveData.r1 = fromData.reserv1;
		_saveData.r2 = fromData.reserv2;
		_saveData.r3 = fromData.reserv3;
		_saveData.r4 = fromData.reserv4;
		_saveData.attendanceTime = fromData.attendanceTime;
		_saveData.t1 = fromData.reservDate1;
		_saveData.t2 = fromData.reservDate2;
		_saveData.t3 = fromData.reservDate3;
		_saveData.t4 = fromData.reservDate4;
	}
	
	void OnSpeedHackDetected() {
	}

	void OnInjectionDetected() {
	}

	void OnObscuredTypeCheatingDetected() {
	}

	[Serializable]
	public class SaveData {
		public int	_gem;
		public int	_coin;
		public int	_bestscore;
		public int	_lastcar;
		public int	_lastmodel;
		public int	_shield;
		public int	_sbooster;
		public int  coinMultifly;
		public int  scoreMultifly;
		public int	boltGrade; 
		public int	boosterGrade;
		public int	klaxonGrade;
		public int	attendanceCount;
		public int	accumulatedCoin;
		public int	accumulatedGem;
		public int	accumulatedRun;
		public int	accumulatedAssem;
		public int	missionNumber;
		public int	mission0;
		public int	mission1;
		public int	mission2;
		public int	mission3;
		public int	mission4;
		public int	mission5;
		public int	mission6;
		public int	mission7;
		public int	mission8;
		public int	mission9;
		public int	reserv1;
		public int	reserv2;
		public int	reserv3;
		public int	reserv4;
		public DateTime attendanceTime;
		public DateTime reservDate1;
		public DateTime reservDate2;
		public DateTime reservDate3;
		public DateTime reservDate4;
		public Car[] _carInfo = new Car[3];
	}

	// 데이터 구분 v = 1
	[Serializable]
	public class SaveData1 {
		public int v;
		public int gem;
		public int coin;
		public int bestscore;
		public int lastcar;
		public int lastmodel;
		public int shield;
		public int sbooster;
		public int coinMultifly;
		public int scoreMultifly;
		public int boltGrade; 
		public int boosterGrade;
		public int klaxonGrade;
		public int attCount;
		public int accCoin;
		public int accGem;
		public int accRun;
		public int accAssem;
		public int missionNumber;
		public int m0;
		public int m1;
		public int m2;
		public int m3;
		public int m4;
		public int m5;
		public int m6;
		public int m7;
		public int m8;
		public int m9;
		public int r1;
		public int r2;
		public int r3;
		public int r4;
		public DateTime attendanceTime;
		public DateTime t1;
		public DateTime t2;
		public DateTime t3;
		public DateTime t4;
		public Car[] _car = new Car[MAX_SAVECAR];
	}

	/// <summary>
	/// An empty key gives an empty string. "#n" in the localized text becomes a line break.
	/// </summary>
	public static string GetLocalizeStringByKey(string key) {
		Localization loc = Localization.instance;

		if (string.IsNullOrEmpty(loc.currentLanguage) && string.IsNullOrEmpty(key)) {
			return string.Empty;
		}

		string strText = string.Empty;
		if (false == string.IsNullOrEmpty(key)) {
			strText = loc.Get(key);
		}
		
		strText = strText.Replace("#n", Environment.NewLine);

		return strText;
	}
}
