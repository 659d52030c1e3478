/*
 * Keeps the Facebook session for the whole game through SPFacebookGame. Start runs Init(true), which
 * only restores a session left open; Init(false) and LogIn also sign in. Once signed in, the user's
 * and friends' scores are loaded, and the login delegate (Title sets OnFacebookLogin) is called once,
 * after AppGlobal has finished the Google login, then cleared so later sign-ins do not repeat it.
 */
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
	public delegate void DelegateLogin();

	public static FacebookManager self;

	private DelegateLogin delegateLogin;
	private bool initStarted;
	private bool loginOnInit;
	private bool loginPending;
	private bool userInfoLoaded;
	private bool friendsInfoLoaded;
	private Texture2D screenShot;

	public bool IsAuthorized
	{
		get { return SA_Singleton<SPFacebookGame>.instance.IsLoggedIn; }
	}

	public bool IsUserInfoLoaded
	{
		get { return IsAuthorized && userInfoLoaded; }
	}

	public bool IsFriendsInfoLoaded
	{
		get { return IsAuthorized && friendsInfoLoaded; }
	}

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
		SPFacebookGame fb = SA_Singleton<SPFacebookGame>.instance;
		fb.ActionInitCompleted += OnInitCompleted;
		fb.ActionAuthCompleted += OnAuthCompleted;
		fb.ActionScoresLoaded += OnScoresLoaded;
	}

	void Start()
	{
		Init(true);
	}

	void Update()
	{
		if (!loginPending || !IsAuthorized)
			return;
		if (!AppGlobal.self.isCompleteLogin)
			return;
		loginPending = false;
		DelegateLogin login = delegateLogin;
		delegateLogin = null;
		if (login != null)
			login();
	}

	public void SetLoginDelegate(DelegateLogin login)
	{
		delegateLogin = login;
	}

	/// <summary>
	/// silent: only restore a saved session; otherwise sign in as well.
	/// </summary>
	public void Init(bool silent)
	{
		if (!silent)
			loginOnInit = true;
		if (SA_Singleton<SPFacebookGame>.instance.IsInited)
		{
			OnInitCompleted();
		}
		else if (!initStarted)
		{
			initStarted = true;
			SA_Singleton<SPFacebookGame>.instance.Init();
		}
	}

	public void LogIn()
	{
		if (SA_Singleton<SPFacebookGame>.instance.IsInited)
			SA_Singleton<SPFacebookGame>.instance.Login();
		else
			Init(false);
	}

	public void LogOut()
	{
		SA_Singleton<SPFacebookGame>.instance.Logout();
		loginPending = false;
		userInfoLoaded = false;
		friendsInfoLoaded = false;
	}

	/// <summary>
	/// Captures the screen as it is now into the picture that ShareScreenShot posts.
	/// </summary>
	public void MakeScreenShot()
	{
		screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenShot.Apply();
	}

	public void ShareScreenShot(string message)
	{
		SA_Singleton<SPFacebookGame>.instance.PostImage(message, screenShot);
	}

	public void UpdateUserScore(int score)
	{
		SA_Singleton<SPFacebookGame>.instance.SubmitScore(score);
	}

	private void OnInitCompleted()
	{
		bool login = loginOnInit;
		loginOnInit = false;
		if (IsAuthorized)
			OnAuthCompleted();
		else if (login)
			SA_Singleton<SPFacebookGame>.instance.Login();
	}

	private void OnAuthCompleted()
	{
		loginPending = true;
		SA_Singleton<SPFacebookGame>.instance.LoadScores();
	}

	private void OnScoresLoaded()
	{
		userInfoLoaded = true;
		friendsInfoLoaded = true;
	}
}
