// Stand-in for Stan's Assets' SPFacebook game API (Facebook sign-in, scores, posts): there is no Facebook, so
// the account is the file facebook_account.json under persistentDataPath: the user, whether the session is
// open, and the friends with their scores (a host or test lists them there). Init, Login and LoadScores answer
// on a later frame; SubmitScore writes the score back; posts are kept in posts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class SPFacebookGame : SA_Singleton<SPFacebookGame>
{
	public event Action ActionInitCompleted;
	public event Action ActionAuthCompleted;
	public event Action ActionScoresLoaded;

	public bool IsInited { get; private set; }
	public bool IsLoggedIn { get; private set; }
	public FacebookUserGameInfo userInfo { get; private set; }
	// Friends only, best score first.
	public List<FacebookUserGameInfo> friendsRank = new List<FacebookUserGameInfo>();
	public List<FacebookPost> posts = new List<FacebookPost>();

	class Account
	{
		public bool loggedIn;
		public FacebookUserGameInfo user;
		public List<FacebookUserGameInfo> friends = new List<FacebookUserGameInfo>();
	}

	static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

	static string AccountPath
	{
		get { return Path.Combine(Application.persistentDataPath, "facebook_account.json"); }
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	// Opens the SDK and restores a session left open last time.
	public void Init()
	{
		NextFrame(() => {
			IsInited = true;
			Account account = Load();
			if (IsOpen(account))
				SignIn(account);
			Raise(ActionInitCompleted);
		});
	}

	// Signs in to the account on file, making one for this device's user the first time.
	public void Login()
	{
		NextFrame(() => {
			Account account = Load();
			if (account == null)
				account = new Account();
			if (account.user == null)
			{
				account.user = new FacebookUserGameInfo();
				account.user.id = System.Random.Shared.NextInt64(100000000000000, 999999999999999).ToString();
				account.user.first_name = Environment.UserName;
			}
			account.loggedIn = true;
			Save(account);
			SignIn(account);
			Raise(ActionAuthCompleted);
		});
	}

	public void Logout()
	{
		Account account = Load();
		if (account != null)
		{
			account.loggedIn = false;
			Save(account);
		}
		IsLoggedIn = false;
		userInfo = null;
		friendsRank.Clear();
	}

	// Reads the user's and the friends' scores again.
	public void LoadScores()
	{
		NextFrame(() => {
			Account account = Load();
			if (!IsLoggedIn || !IsOpen(account))
				return;
			SignIn(account);
			Raise(ActionScoresLoaded);
		});
	}

	public void SubmitScore(int score)
	{
		Account account = Load();
		if (!IsLoggedIn || !IsOpen(account))
			return;
		account.user.score = score;
		Save(account);
		SignIn(account);
	}

	public void PostImage(string message, Texture2D image)
	{
		if (IsLoggedIn)
			posts.Add(new FacebookPost());
	}

	// The friend to catch first: the lowest score.
	public FacebookUserGameInfo FirstFriend()
	{
		return friendsRank.Count > 0 ? friendsRank[friendsRank.Count - 1] : null;
	}

	// The friend ranked just above the one with this id, or null.
	public FacebookUserGameInfo NextFriend(string id)
	{
		int i = friendsRank.FindIndex(f => f.id == id);
		return i > 0 ? friendsRank[i - 1] : null;
	}

	void SignIn(Account account)
	{
		IsLoggedIn = true;
		userInfo = account.user;
		friendsRank = new List<FacebookUserGameInfo>(account.friends);
		friendsRank.Sort((a, b) => b.score.CompareTo(a.score));
		userInfo.rank = 1;
		for (int i = 0; i < friendsRank.Count; i++)
		{
			if (friendsRank[i].score > userInfo.score)
				userInfo.rank++;
			friendsRank[i].rank = i + 1 + (userInfo.score >= friendsRank[i].score ? 1 : 0);
		}
	}

	static bool IsOpen(Account account)
	{
		return account != null && account.loggedIn && account.user != null;
	}

	static Account Load()
	{
		if (!File.Exists(AccountPath))
			return null;
		return JsonSerializer.Deserialize<Account>(File.ReadAllText(AccountPath), jsonOptions);
	}

	static void Save(Account account)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(AccountPath));
		File.WriteAllText(AccountPath, JsonSerializer.Serialize(account, jsonOptions));
	}

	static void Raise(Action action)
	{
		if (action != null)
			action();
	}
}
