/*
 * Changes scenes for every scene's buttons, kept across loads (one in the first scene). LoadScene
 * fades the screen to black in FadOutTime seconds, shows the loading splash when asked (with its tip
 * and loading text as enableTip / enableLoadingText say, for at least SplashScreenWaitingTime
 * seconds), loads the scene through the engine (Application.LoadLevel) and fades back in FadInTime
 * seconds, all in real time so that a paused game still changes scenes. The fade is the alpha of
 * the fader widget, which covers the screen. A second LoadScene before the scene is loaded is ignored;
 * one asked during the fade-in goes ahead, and the older fade stops.
 */
using System.Collections;
using UnityEngine;

public class TransitionManager : MonoBehaviour
{
	public static TransitionManager Instance;

	public bool enableTip;
	public bool enableLoadingText;
	public float FadInTime = 1.5f;
	public float FadOutTime = 1.5f;
	public float SplashScreenWaitingTime;

	public UIWidget fader;
	public GameObject objectSplash;
	public GameObject objectTip;
	public GameObject objectLoadingText;

	bool loading;
	int loadCount;

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);

		SetFade(0.0f);
		ShowSplash(false);
	}

	void OnDestroy()
	{
		if (Instance == this) Instance = null;
	}

	public void LoadScene(string name, bool showSplash)
	{
		if (loading) return;

		StartCoroutine(TaskLoadScene(name, showSplash));
	}

	IEnumerator TaskLoadScene(string name, bool showSplash)
	{
		loading = true;
		int load = ++loadCount;

		yield return StartCoroutine(TaskFade(0.0f, 1.0f, FadOutTime, load));

		if (showSplash)
		{
			ShowSplash(true);
			float start = Time.realtimeSinceStartup;
			while (Time.realtimeSinceStartup - start < SplashScreenWaitingTime)
			{
				yield return null;
			}
		}

		Application.LoadLevel(name);
		loading = false;
		// The new scene is in place from the next frame on.
		yield return null;

		ShowSplash(false);
		yield return StartCoroutine(TaskFade(1.0f, 0.0f, FadInTime, load));
	}

	IEnumerator TaskFade(float from, float to, float time, int load)
	{
		// Real time, so that a paused game (time scale 0) still changes scenes.
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup - start < time)
		{
			if (load != loadCount) yield break;
			SetFade(Mathf.Lerp(from, to, (Time.realtimeSinceStartup - start) / time));
			yield return null;
		}
		if (load == loadCount) SetFade(to);
	}

	void SetFade(float alpha)
	{
		if (fader != null)
		{
			fader.alpha = alpha;
		}
	}

	void ShowSplash(bool show)
	{
		if (objectSplash != null) objectSplash.SetActive(show);
		if (objectTip != null) objectTip.SetActive(show && enableTip);
		if (objectLoadingText != null) objectLoadingText.SetActive(show && enableLoadingText);
	}
}
