// Stand-in for Stan's Assets Android Native's GooglePlayManager: achievements, leaderboards, players and the
// native Play Games screens (recorded in shownUI). Progress and scores are kept in files under
// persistentDataPath/GooglePlay; requests need the connection and are answered on a later frame.
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Unlike Google Play, which keeps achievements and scores on its servers for every player, this
/// stub holds them in files on this device, so a leaderboard ranks only the rows in its own file
/// and no other device sees them.
/// </summary>
public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	class BoardRow
	{
		public string playerId, name, weekKey;
		public long week;
	}

	public static event Action<GooglePlayResult> ActionScoresListLoaded;

	public Dictionary<string, GPAchievement> achievements = new Dictionary<string, GPAchievement>();
	public Dictionary<string, GPLeaderBoard> leaderboards = new Dictionary<string, GPLeaderBoard>();
	public List<string> shownUI = new List<string>();

	Dictionary<string, GooglePlayerTemplate> players = new Dictionary<string, GooglePlayerTemplate>();


	// The signed-in player, from GooglePlay/player.txt (id, then name).
	public GooglePlayerTemplate player
	{
		get
		{
			string path = Path.Combine(GooglePlayStorage.Dir(""), "player.txt");
			if (!File.Exists(path))
				File.WriteAllLines(path, new string[] { "player0", "Player" });
			string[] lines = File.ReadAllLines(path);
			return Template(lines[0], lines[1]);
		}
	}

	public GooglePlayerTemplate GetPlayerById(string playerId)
	{
		GooglePlayerTemplate found;
		return players.TryGetValue(playerId, out found) ? found : null;
	}

	GooglePlayerTemplate Template(string playerId, string name)
	{
		GooglePlayerTemplate t;
		if (!players.TryGetValue(playerId, out t))
		{
			t = new GooglePlayerTemplate(playerId, name);
			players[playerId] = t;
		}
		t.name = name;
		return t;
	}

	// Achievements

	public void LoadAchievements()
	{
		if (!GooglePlayConnection.Connected)
			return;
		NextFrame(() => {
			Dictionary<string, int[]> progress = ReadProgress();
			foreach (GooglePlayGamesConsole.Achievement def in GooglePlayGamesConsole.achievements)
			{
				GPAchievement a;
				if (!achievements.TryGetValue(def.id, out a))
					achievements[def.id] = a = new GPAchievement();
				int[] p;
				progress.TryGetValue(def.id, out p);
				a.state = p != null && p[1] == 1 ? GPAchievementState.STATE_UNLOCKED : GPAchievementState.STATE_REVEALED;
			}
		});
	}

	public void UnlockAchievement(string id)
	{
		ChangeAchievement(id, int.MaxValue, true);
	}

	// Raises the steps of an incremental achievement to at least `steps`; it unlocks at its total.
	public void SetAchievementSteps(string id, int steps)
	{
		ChangeAchievement(id, steps, false);
	}

	void ChangeAchievement(string id, int steps, bool unlock)
	{
		GooglePlayGamesConsole.Achievement def = GooglePlayGamesConsole.achievements.Find(d => d.id == id);
		if (!GooglePlayConnection.Connected)
			return;
		NextFrame(() => {
			Dictionary<string, int[]> progress = ReadProgress();
			int[] p;
			if (!progress.TryGetValue(id, out p))
				progress[id] = p = new int[2];
			p[0] = Math.Max(p[0], Math.Min(steps, def.totalSteps));
			if (unlock || p[0] >= def.totalSteps)
				p[1] = 1;
			WriteProgress(progress);

			GPAchievement a;
			if (achievements.TryGetValue(id, out a))
			{
				a.state = p[1] == 1 ? GPAchievementState.STATE_UNLOCKED : GPAchievementState.STATE_REVEALED;
			}
		});
	}

	static string ProgressPath { get { return Path.Combine(GooglePlayStorage.Dir(""), "achievements.txt"); } }

	static Dictionary<string, int[]> ReadProgress()
	{
		Dictionary<string, int[]> progress = new Dictionary<string, int[]>();
		if (!File.Exists(ProgressPath))
			return progress;
		foreach (string line in File.ReadAllLines(ProgressPath))
		{
			string[] f = line.Split('\t');
			progress[f[0]] = new int[] { int.Parse(f[1]), int.Parse(f[2]) };
		}
		return progress;
	}

	static void WriteProgress(Dictionary<string, int[]> progress)
	{
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, int[]> kv in progress)
			lines.Add(kv.Key + "\t" + kv.Value[0] + "\t" + kv.Value[1]);
		File.WriteAllLines(ProgressPath, lines);
	}

	// Leaderboards

	public void SubmitScore(string leaderboardId, long score)
	{
		if (!GooglePlayConnection.Connected)
			return;
		GooglePlayerTemplate me = player;
		NextFrame(() => {
			List<BoardRow> rows = ReadBoard(leaderboardId);
			BoardRow row = rows.Find(r => r.playerId == me.playerId);
			if (row == null)
			{
				row = new BoardRow();
				row.playerId = me.playerId;
				rows.Add(row);
			}
			row.name = me.name;
			// Only a weekly best is kept, while Google Play also keeps daily and all-time bests. A
			// score from an earlier week is replaced rather than compared, so a stored 500 from
			// last week gives way to a new 200.
			row.week = row.weekKey == WeekKey ? Math.Max(row.week, score) : score;
			row.weekKey = WeekKey;
			WriteBoard(leaderboardId, rows);
		});
	}

	/// <summary>
	/// span and collection are ignored and only board.week is filled, while Google Play loads the
	/// time span and the public or social collection asked for.
	/// </summary>
	public void LoadTopScores(string leaderboardId, GPBoardTimeSpan span, GPCollectionType collection, int maxResults)
	{
		bool ok = GooglePlayConnection.Connected;
		NextFrame(() => {
			if (ok)
			{
				List<BoardRow> rows = ReadBoard(leaderboardId);
				GPLeaderBoard board = new GPLeaderBoard();
				board.week = Ranked(rows, maxResults);
				leaderboards[leaderboardId] = board;
			}
			if (ActionScoresListLoaded != null)
				ActionScoresListLoaded(new GooglePlayResult(ok));
		});
	}

	public GPLeaderBoard GetLeaderBoard(string leaderboardId)
	{
		GPLeaderBoard board;
		return leaderboards.TryGetValue(leaderboardId, out board) ? board : null;
	}

	// The week's scores (the game asks for no other board).
	List<GPScore> Ranked(List<BoardRow> rows, int maxResults)
	{
		List<GPScore> scores = new List<GPScore>();
		foreach (BoardRow r in rows)
		{
			Template(r.playerId, r.name);
			if (r.weekKey == WeekKey)
				scores.Add(new GPScore(r.week, r.playerId));
		}
		scores.Sort((a, b) => b.score.CompareTo(a.score));
		if (scores.Count > maxResults)
			scores.RemoveRange(maxResults, scores.Count - maxResults);
		return scores;
	}

	static string WeekKey { get { return DateTime.UtcNow.Date.AddDays(-(int)DateTime.UtcNow.DayOfWeek).ToString("yyyyMMdd"); } }

	static string BoardPath(string leaderboardId)
	{
		return Path.Combine(GooglePlayStorage.Dir("leaderboards"), leaderboardId + ".txt");
	}

	// One line per player: id, name, week best, week.
	static List<BoardRow> ReadBoard(string leaderboardId)
	{
		List<BoardRow> rows = new List<BoardRow>();
		string path = BoardPath(leaderboardId);
		if (!File.Exists(path))
			return rows;
		foreach (string line in File.ReadAllLines(path))
		{
			string[] f = line.Split('\t');
			BoardRow r = new BoardRow();
			r.playerId = f[0];
			r.name = f[1];
			r.week = long.Parse(f[2]);
			r.weekKey = f[3];
			rows.Add(r);
		}
		return rows;
	}

	static void WriteBoard(string leaderboardId, List<BoardRow> rows)
	{
		List<string> lines = new List<string>();
		foreach (BoardRow r in rows)
			lines.Add(string.Join("\t", r.playerId, r.name, r.week, r.weekKey));
		File.WriteAllLines(BoardPath(leaderboardId), lines);
	}

	// The native Play Games screens: recorded, as there is no screen to open.

	public void ShowAchievementsUI()
	{
		if (GooglePlayConnection.Connected)
			shownUI.Add("achievements");
	}

	public void ShowLeaderBoardById(string leaderboardId)
	{
		if (GooglePlayConnection.Connected)
			shownUI.Add("leaderboard:" + leaderboardId);
	}
}
