/*
 * Starts a game by showing the offscreen cover and disabling the button. One frame later it
 * configures the transition and loads a scene that depends on the game mode.
 */
using UnityEngine;
using System.Collections;

public class ChagoPlayButtonLogic : MonoBehaviour
{
	public GameObject objectOffscreen;
	public GameObject objectBackground;
	private Color colorB = new Color(0.8f, 0.8f, 0.8f, 1.0f);
	public string loadScene = "scene_dalligo";
	
	/// <summary>
	/// Loops the background colour between its current value and light grey over 1 second, in a
	/// linear ping-pong.
	/// </summary>
	IEnumerator TaskButtonEffect()
	{
		iTween.ColorTo(objectBackground, iTween.Hash("color", colorB, "time", 1.0f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
		
		yield return 0;
	}

	void OnClick ()
	{
		objectOffscreen.SetActive(true);

		GetComponent<UIButton>().isEnabled = false;

		StartCoroutine("TaskTransitionDelay");
	}

	IEnumerator TaskTransitionDelay()
	{
		yield return 0;
		
		TransitionManager.Instance.enableTip = false;
		TransitionManager.Instance.enableLoadingText = true;
		
		TransitionManager.Instance.FadInTime = 2f;
		TransitionManager.Instance.FadOutTime = 1.5f;
		TransitionManager.Instance.SplashScreenWaitingTime = 0.0f; 

		// Mode 0 loads the normal scene, mode 1 the maximum scene and mode 2 the battle scene. Any
		// other mode keeps the current loadScene value, which is the inspector setting by default.
		if(AppGlobal.self.gameMode == 0)
		{
			loadScene = "scene_dalligo";
		}
		else if(AppGlobal.self.gameMode == 1)
		{
			loadScene = "scene_dalligo_maximum";
		}
		else if(AppGlobal.self.gameMode == 2)
		{
			loadScene = "scene_dalligo_battle";
		}

		TransitionManager.Instance.LoadScene(loadScene, true);
	}
}
