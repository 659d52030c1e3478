/*
 * Runs the title scene. Start applies saved sound volumes, registers the Facebook login callback
 * and starts two coroutines: one plays the title animation with timed sound cues and then starts
 * the Google login, and the other fades a logo plane in. Update shows a progress window with an
 * animated dot suffix whenever AppGlobal's title status is not NONE, FINISH or FAILED, and once
 * login is complete it lets Escape toggle the exit panel. VersionCheckResult restarts the same two
 * coroutines when the stored version is current, or shows the update panel otherwise. A Facebook
 * login then loads scene_mode.
 */
using UnityEngine;
using System.Collections;
using ObleNix;
using UnionAssets.FLE;

public class Title : MonoBehaviour
{
	GameObject			objectPlane;

	public GameObject	objectExit;
	public GameObject	objectWaitLabel;

	public GameObject objectGoogleReset;
	public GameObject objectGoogleLogin;
	public GameObject objectWating;
	public GameObject objectUpdate;
	public GameObject objectCheckVersion;

	public TitleStatusLogic statusLogic;
	private int curIndexStrTitleStatus;
	private float curUpdateTimeStrStatus;

	/// <summary>
	/// The three suffixes cycle every 0.4 seconds: one dot, two dots, three dots, then back to one.
	/// </summary>
	private readonly int NUM_STR_TITLE_STATUS = 3;
	private readonly string[] STR_TITLE_STATUS = new string[] {".","..", "..."};
	private readonly float UPDATE_TIME_STR_STATUS = 0.4f;

	/// <summary>
	/// Set in OnEnable; Escape is ignored until 10 seconds after that moment.
	/// </summary>
	private float startTime;

	void Awake()
	{
        statusLogic.SetActiveWindow(false);
        curIndexStrTitleStatus = 0;
		curUpdateTimeStrStatus = UPDATE_TIME_STR_STATUS;
	}

	// Use this for initialization
	void Start()
	{		
		SoundLogic.self.SetVolumeFX (AppGlobal.self.SoundFX);
		SoundLogic.self.SetVolumeBGM (AppGlobal.self.SoundBGM);
		
	    // Found by its scene name; TaskPanelAlpha fades this plane's material alpha.
	    objectPlane = GameObject.Find("Plane004-1");
        FacebookManager.self.SetLoginDelegate(OnFacebookLogin);
		StartCoroutine("TaskTitle");
		StartCoroutine("TaskPanelAlpha");
	}

	/// <summary>
	/// Polls every 0.1 seconds until TorleTor.IsConnect() returns true, then calls
	/// ObveniaHash.GetVersion.
	/// </summary>
	IEnumerator TaskGetVersion()
	{
		while(!TorleTor.IsConnect()) yield return new WaitForSeconds(0.1f);
		ObveniaHash.GetVersion();
	}

	/// <summary>
	/// Compares the server version with the larger of the label's number and the value stored under
	/// Version, and saves that larger value back. E.g. label 1.2, stored 1.3: with server 1.3 the
	/// label shows Ver. 1.3 and the title coroutines start, while with server 1.4 objectUpdate is
	/// shown.
	/// </summary>
	public void VersionCheckResult(float version)
	{
		GameObject versionLabel = GameObject.Find("Version Label");
		if(versionLabel)
		{
			objectCheckVersion.SetActive(false);
			// Convert.ToSingle needs a bare number, so the label is parsed here before it is
			// rewritten with the Ver. prefix below.
			float labelVersion = System.Convert.ToSingle(versionLabel.GetComponent<UILabel>().text);
			float latestVersion = PlayerPrefs.GetFloat("Version", labelVersion);
			latestVersion = latestVersion > labelVersion ? latestVersion : labelVersion;
			PlayerPrefs.SetFloat("Version", latestVersion);
			versionLabel.GetComponent<UILabel>().text = "Ver. " + latestVersion.ToString();
			if(latestVersion >= version)
			{
				StartCoroutine("TaskTitle");
	       		StartCoroutine("TaskPanelAlpha");
			}
			else
			{
				if(objectUpdate)
					objectUpdate.SetActive(true);
			}
		}
	}

	void OnEnable()
	{
		startTime = Time.time;
	}
	// Update is called once per frame
	void Update()
	{
		// NONE and FAILED leave the window as it is, FINISH closes it, and any other status opens
		// and animates it.
		if(AppGlobal.self.CurTitleStatus == TITLE_STATUS.NONE)
		{

		}
		else if(AppGlobal.self.CurTitleStatus == TITLE_STATUS.FINISH)
		{
			if(statusLogic.IsActiveWindow)
			{
				statusLogic.SetActiveWindow(false);
			}
		}
		else if(AppGlobal.self.CurTitleStatus == TITLE_STATUS.FAILED)
		{
			
		}		
		else
		{
			if(!statusLogic.IsActiveWindow)
			{
				statusLogic.SetActiveWindow(true);
			}

			//슬라이더값 늘리기
			if(statusLogic.SliderValue < AppGlobal.self.MinValTitleStatusSlide)
			{
				statusLogic.SetStatusSldier(AppGlobal.self.MinValTitleStatusSlide);
			}
			
			if(statusLogic.SliderValue < AppGlobal.self.MaxValTitleStatusSlide)
			{
				statusLogic.SetStatusSldier(statusLogic.SliderValue + Time.deltaTime * 0.04f);
			}
			
			statusLogic.SetStatusLabel(string.Format("{0}{1}", AppGlobal.self.StrCurTitleStatus, STR_TITLE_STATUS[curIndexStrTitleStatus]));
			
			curUpdateTimeStrStatus -= Time.deltaTime;
			if(curUpdateTimeStrStatus < 0.0f)
			{
				curIndexStrTitleStatus = (curIndexStrTitleStatus+1) % NUM_STR_TITLE_STATUS;
				curUpdateTimeStrStatus = UPDATE_TIME_STR_STATUS;
			}
		}

		// Nothing below runs before login completes, so until then Escape has no effect.
		if(AppGlobal.self.isCompleteLogin == false)
		{
			return;
		}

		if(Time.time - startTime > 10.0f && Input.GetKeyDown(KeyCode.Escape) && !objectExit.activeSelf)
		{
			objectExit.SetActive(true);
		}
		else if(Time.time - startTime > 10.0f && Input.GetKeyDown(KeyCode.Escape) && objectExit.activeSelf)
		{
			objectExit.SetActive(false);
		}
	}

    //PanelAlpha Inc
    IEnumerator TaskPanelAlpha()
    {
        // For Korean, the two logo planes get different textures from Resources before the fade
        // starts.
        if (Localization.instance.startingLanguage.Equals("Korean"))
        {
            GameObject objectPlaneNormal = GameObject.Find("Plane009");
            GameObject objectPlaneWhite = GameObject.Find("Plane010");

            objectPlaneNormal.GetComponent<Renderer>().material.mainTexture = Resources.Load("Title/09_logo_nomal") as Texture;
            objectPlaneWhite.GetComponent<Renderer>().material.mainTexture = Resources.Load("Title/10_logo_white") as Texture;
        }

        yield return new WaitForSeconds(0.333f);

        // Over one second, each frame lerps alpha toward 1 by Util.getCos of the elapsed fraction
        // clamped to 0..1; after the loop, alpha is set to exactly 1.
        float dwell = 1.0f;
        float oldtime = Util.time();
        Color color = objectPlane.GetComponent<Renderer>().material.color;

        while (true)
        {
            float diff = Util.time() - oldtime;

            float rate = Util.getCos(Mathf.Clamp(diff/dwell, 0.0f, 1.0f));

			color.a = Mathf.Lerp(color.a, 1.0f, rate);
			
			objectPlane.GetComponent<Renderer>().material.color = color;

            if (diff > dwell)
            {
                break;
            }
            yield return 0;
        }
        
        color.a = 1.0f;
        objectPlane.GetComponent<Renderer>().material.color = color;
    }

	/// <summary>
	/// Queues the title animation, plays four cues at 0.1, 0.3, 0.5 and 1.0 seconds, and at 2.0
	/// seconds shows the waiting object and starts Google login.
	/// </summary>
	IEnumerator TaskTitle()
	{
        // Title Anim
        GetComponent<Animation>().PlayQueued("title");
        yield return new WaitForSeconds(0.1f);
		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOMANDLGO, (int)SoundLogic.AUDIOMANDLGO.DETACH);
		yield return new WaitForSeconds(0.2f);
		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOMANDLGO, (int)SoundLogic.AUDIOMANDLGO.DROP);
		yield return new WaitForSeconds(0.2f);
		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOMANDLGO, (int)SoundLogic.AUDIOMANDLGO.FINALASSEM);
		yield return new WaitForSeconds(0.5f);
		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOTITLE, (int)SoundLogic.AUDIOTITLE.VOICE);

        yield return new WaitForSeconds(1.0f);
        objectWating.SetActive(true);
        GoogleManager.self.Login();
    }

	void OnGUI()
	{
	}

	/// <summary>
	/// Registered in Start; shows the wait label and, when a TransitionManager exists, loads
	/// scene_mode with a 1.5 second fade in and no tip, loading text, fade out or splash wait.
	/// </summary>
	void OnFacebookLogin()
	{
		objectWaitLabel.SetActive(true);
		
		if (TransitionManager.Instance != null)
		{
			TransitionManager.Instance.enableTip = false;
			TransitionManager.Instance.enableLoadingText = false;
			TransitionManager.Instance.FadInTime = 1.5f;
			TransitionManager.Instance.FadOutTime = 0.0f;
			TransitionManager.Instance.SplashScreenWaitingTime = 0.0f;
			TransitionManager.Instance.LoadScene("scene_mode", false);
		}
	}

	/// <summary>
	/// Unsubscribes itself from the dialog first, then quits on YES; NO and any other result do
	/// nothing.
	/// </summary>
	void OnDialogClose(CEvent e)
	{				
		(e.dispatcher as AndroidDialog).removeEventListener("complete", OnDialogClose);
		switch((AndroidDialogResult)(int)e.data) {
		case AndroidDialogResult.YES:
			Application.Quit();
			break;
		case AndroidDialogResult.NO:
			break;
		}
	}
}
