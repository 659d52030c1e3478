/*
 * Keeps the Google Play Games session for the whole game. Login connects, then walks the title through
 * its stages: CHECK_CLOUD_DATA reads the old cloud save, COPY_DATA_FROM_CLOUD_TO_SG copies it into the
 * saved game when there is none yet, LOAD_SG_DATA loads the saved game (with none, the cloud save) into
 * AppGlobal, and FINISH marks the login complete and shows the title's login buttons. Saves go out only
 * once the account's save has been read, so a fresh device never overwrites it; a save made while signed
 * out is kept and written at the next login instead of loading. Achievements and the weekly leaderboard
 * are reported here too.
 */
using UnityEngine;
using System;
using System.Text;
using UnionAssets.FLE;

public class GoogleManager : MonoBehaviour
{
	public enum ENUM_ACHIEVE { GEM, COIN, ASSEM, RUN }

	public static GoogleManager self;

	const string SAVE_NAME = "SLOT_0";
	const int CLOUD_KEY = 0;
	const string LEADERBOARD_ID = "CgkInMqOi50CEAIQAQ";

	// Per ENUM_ACHIEVE: incremental achievements counting the accumulated gems, coins, assemblies, runs.
	static readonly string[] ACHIEVE_IDS = { "CgkInMqOi50CEAIQCQ", "CgkInMqOi50CEAIQCA", "CgkInMqOi50CEAIQCg", "CgkInMqOi50CEAIQBw" };
	// Score medals, unlocked when one run reaches the points.
	static readonly string[] SCORE_ACHIEVE_IDS = { "CgkInMqOi50CEAIQAg", "CgkInMqOi50CEAIQAw", "CgkInMqOi50CEAIQBA", "CgkInMqOi50CEAIQBQ", "CgkInMqOi50CEAIQBg" };
	static readonly int[] SCORE_ACHIEVE_POINTS = { 10000, 50000, 100000, 500000, 1000000 };

	public GPLeaderBoard gpLeaderBoard;
	public long myScoreWeek;
	public bool isRefreshLeaderboardUI;
	public string stateMessage2 = "";

	private bool isLoggingIn;
	private TITLE_STATUS loginStage = TITLE_STATUS.NONE;
	private bool isSaveLoaded;
	private string cloudData;
	private string pendingSave;

	void Awake()
	{
		if (self == null)
		{
			self = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
			return;
		}

		GooglePlayConnection.ActionConnectionStateChanged += OnConnectionStateChanged;
		GooglePlayManager.ActionScoresListLoaded += OnScoresLoaded;

		GoogleCloudManager.instance.addEventListener("all_states_loaded", OnAllLoaded);
		GoogleCloudManager.instance.addEventListener("state_loaded", OnStateLoaded);
		GoogleCloudManager.instance.addEventListener("state_resolved", OnStateResolved);
		GoogleCloudManager.instance.addEventListener("state_updated", OnStateUpdated);
		GoogleCloudManager.instance.addEventListener("state_conflict", OnStateConflict);
		GoogleCloudManager.instance.addEventListener("key_deleted", OnStateDeleted);

		GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
		GooglePlaySavedGamesManager.ActionGameSaveRemoved += ActionGameSavedRemoved;
		GooglePlaySavedGamesManager.ActionConflict += ActionConflict;
		GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
	}

	void OnDestroy()
	{
		if (self != this)
			return;
		GooglePlayConnection.ActionConnectionStateChanged -= OnConnectionStateChanged;
		GooglePlayManager.ActionScoresListLoaded -= OnScoresLoaded;
		GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
		GooglePlaySavedGamesManager.ActionGameSaveRemoved -= ActionGameSavedRemoved;
		GooglePlaySavedGamesManager.ActionConflict -= ActionConflict;
		GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;
		self = null;
	}

	bool IsConnected
	{
		get { return GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED; }
	}

	#region Login and the title stages

	public void Login()
	{
		// A login already under way finishes on its own.
		if (isLoggingIn || loginStage != TITLE_STATUS.NONE)
			return;
		isLoggingIn = true;
		if (IsConnected)
			OnConnected();
		else
			GooglePlayConnection.instance.connect();
	}

	public void Logout()
	{
		gpLeaderBoard = null;
		GooglePlayConnection.instance.disconnect();
	}

	void OnConnectionStateChanged(GPConnectionState state)
	{
		if (state == GPConnectionState.STATE_CONNECTED && isLoggingIn)
		{
			OnConnected();
		}
		else if (state == GPConnectionState.STATE_DISCONNECTED && (isLoggingIn || loginStage != TITLE_STATUS.NONE))
		{
			LoginFailed();
		}
	}

	void OnConnected()
	{
		isLoggingIn = false;
		GooglePlayManager.instance.LoadAchievements();

		SetStage(TITLE_STATUS.CHECK_CLOUD_DATA);
		GoogleCloudManager.instance.loadAllStates();
	}

	void SetStage(TITLE_STATUS stage)
	{
		loginStage = stage;
		AppGlobal.self.SetTitleStatus(stage);
	}

	// The old cloud save, when there is one, is the data to copy into the saved game.
	public void OnAllLoaded(CEvent e)
	{
		GoogleCloudResult result = e.data as GoogleCloudResult;
		if (loginStage != TITLE_STATUS.CHECK_CLOUD_DATA)
			return;

		cloudData = null;
		if (result.isSuccess && GoogleCloudManager.instance.states.ContainsKey(CLOUD_KEY))
			cloudData = Encoding.UTF8.GetString(GoogleCloudManager.instance.states[CLOUD_KEY]);

		SetStage(TITLE_STATUS.COPY_DATA_FROM_CLOUD_TO_SG);
		GooglePlaySavedGamesManager.instance.LoadAvailableSavedGames();
	}

	public void ActionAvailableGameSavesLoaded(GooglePlayResult result)
	{
		if (loginStage != TITLE_STATUS.COPY_DATA_FROM_CLOUD_TO_SG)
			return;

		bool hasSavedGame = result.isSuccess && GooglePlaySavedGamesManager.instance.AvailableGameSaves.Exists(m => m.Title == SAVE_NAME);
		if (!hasSavedGame && cloudData != null)
		{
			// Answered in ActionGameSaveResult.
			GooglePlaySavedGamesManager.instance.CreateNewSnapshot(SAVE_NAME, "Copied from cloud save", null, cloudData, 0L);
			return;
		}
		LoadSavedGame();
	}

	public void ActionGameSaveResult(GP_SpanshotLoadResult result)
	{
		if (loginStage != TITLE_STATUS.COPY_DATA_FROM_CLOUD_TO_SG)
			return;

		LoadSavedGame();
	}

	void LoadSavedGame()
	{
		SetStage(TITLE_STATUS.LOAD_SG_DATA);

		if (isSaveLoaded && pendingSave != null)
		{
			// Played on while signed out: this device's data is the newer one.
			string data = pendingSave;
			pendingSave = null;
			WriteSave(data);
			FinishLogin();
		}
		else
		{
			GooglePlaySavedGamesManager.instance.LoadSpanshotByName(SAVE_NAME);
		}
	}

	public void ActionGameSaveLoaded(GP_SpanshotLoadResult result)
	{
		if (loginStage != TITLE_STATUS.LOAD_SG_DATA)
			return;

		// With no saved game (none yet, or the copy failed) the cloud save is still the player's.
		if (result.isSuccess && !string.IsNullOrEmpty(result.Snapshot.stringData))
			ParseSave(result.Snapshot.stringData);
		else if (cloudData != null)
			ParseSave(cloudData);
		FinishLogin();
	}

	void ParseSave(string data)
	{
		AppGlobal.self.OnParseDataFromCloud(data);
	}

	void FinishLogin()
	{
		isSaveLoaded = true;
		pendingSave = null;
		SetStage(TITLE_STATUS.FINISH);
		loginStage = TITLE_STATUS.NONE;
		AppGlobal.self.isCompleteLogin = true;
		ShowLoginButtons();
	}

	void LoginFailed()
	{
		isLoggingIn = false;
		SetStage(TITLE_STATUS.FAILED);
		loginStage = TITLE_STATUS.NONE;
		AppGlobal.self.isCompleteLogin = true;

		// The title offers to try again, and Facebook or guest login meanwhile.
		Title title = FindObjectOfType<Title>();
		if (title && title.objectGoogleLogin)
			title.objectGoogleLogin.SetActive(true);
		ShowLoginButtons();
	}

	void ShowLoginButtons()
	{
		TitleFacebookButtonLogic buttons = FindObjectOfType<TitleFacebookButtonLogic>();
		if (buttons)
			buttons.SetActive();
	}

	#endregion

	#region Saved game

	public void SaveSGData(string data)
	{
		if (!IsConnected || !isSaveLoaded || loginStage != TITLE_STATUS.NONE)
		{
			pendingSave = data;
			return;
		}
		WriteSave(data);
	}

	void WriteSave(string data)
	{
		string description = "Modified data at: " + DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");
		GooglePlaySavedGamesManager.instance.CreateNewSnapshot(SAVE_NAME, description, null, data, 0L);
	}

	// Both copies go, or the next login would copy the old cloud save back.
	public void DeleteState()
	{
		pendingSave = null;
		GooglePlaySavedGamesManager.instance.DeleteSpanshotByName(SAVE_NAME);
		GoogleCloudManager.instance.deleteState(CLOUD_KEY);
	}

	// The newer of the two wins; when it is the other copy, its data is taken in.
	public void ActionConflict(GP_SnapshotConflict result)
	{
		GP_Snapshot final = result.Snapshot;
		if (result.Snapshot.meta.LastModifiedTimestamp < result.ConflictingSnapshot.meta.LastModifiedTimestamp)
		{
			final = result.ConflictingSnapshot;
			ParseSave(final.stringData);
		}
		result.Resolve(final);
	}

	// The empty handlers: the game does not act on these answers (TestSavedGames detaches them with the rest).
	public void ActionGameSavedRemoved(GP_DeleteSnapshotResult result)
	{
	}

	public void OnStateLoaded(CEvent e)
	{
	}

	public void OnStateResolved(CEvent e)
	{
	}

	public void OnStateUpdated(CEvent e)
	{
	}

	// The stored cloud copy is kept.
	public void OnStateConflict(CEvent e)
	{
		GoogleCloudResult result = e.data as GoogleCloudResult;
		GoogleCloudManager.instance.resolveState(result.stateKey, result.stateData, result.resolvedVersion);
	}

	public void OnStateDeleted(CEvent e)
	{
	}

	#endregion

	#region Achievements and leaderboard

	// count is the running total (AppGlobal's accumulated gems, coins, assemblies or runs).
	public void IncreasementAchievement(ENUM_ACHIEVE kind, int count)
	{
		if (IsConnected)
			GooglePlayManager.instance.SetAchievementSteps(ACHIEVE_IDS[(int)kind], count);
	}

	public void ReportAchievement(int score)
	{
		if (!IsConnected)
			return;
		for (int i = 0; i < SCORE_ACHIEVE_IDS.Length; i++)
		{
			if (score >= SCORE_ACHIEVE_POINTS[i])
				GooglePlayManager.instance.UnlockAchievement(SCORE_ACHIEVE_IDS[i]);
		}
	}

	public void SummitScore(int score)
	{
		if (IsConnected)
			GooglePlayManager.instance.SubmitScore(LEADERBOARD_ID, score);
	}

	public void ShowAchievement()
	{
		GooglePlayManager.instance.ShowAchievementsUI();
	}

	public void ShowLeaderboard()
	{
		GooglePlayManager.instance.ShowLeaderBoardById(LEADERBOARD_ID);
	}

	// The friends' weekly top 20, answered in OnScoresLoaded; the window draws no board until then.
	public void LoadLeaderboardData()
	{
		if (IsConnected)
		{
			gpLeaderBoard = null;
			GooglePlayManager.instance.LoadTopScores(LEADERBOARD_ID, GPBoardTimeSpan.WEEK, GPCollectionType.FRIENDS, 20);
		}
	}

	void OnScoresLoaded(GooglePlayResult result)
	{
		if (!result.isSuccess)
			return;
		gpLeaderBoard = GooglePlayManager.instance.GetLeaderBoard(LEADERBOARD_ID);
		if (gpLeaderBoard == null)
			return;

		string me = GooglePlayManager.instance.player.playerId;
		myScoreWeek = 0;
		for (int rank = 1; ; rank++)
		{
			GPScore score = gpLeaderBoard.GetScore(rank, GPBoardTimeSpan.WEEK, GPCollectionType.FRIENDS);
			if (score == null)
				break;
			if (score.playerId == me)
				myScoreWeek = score.score;
		}
		isRefreshLeaderboardUI = true;
	}

	#endregion
}
