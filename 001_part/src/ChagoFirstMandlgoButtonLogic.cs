/*
 * Buys the selected car as the first assembly. It then moves to the assembly scene.
 */
using UnityEngine;
using System.Collections;

public class ChagoFirstMandlgoButtonLogic : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnClick ()
	{
		AppGlobal.self.firstAssem = true;
		AppGlobal.self.BuyCarByCoin(AppGlobal.self.myCarTempID, true);

		// Turns the button off so that further clicks cannot start a second purchase or
		// transition.
		this.GetComponent<UIButton>().isEnabled = false;

		StartCoroutine("TaskTransitionDelay");
	}
	
	IEnumerator TaskTransitionDelay()
	{
		// Waits one frame before the transition settings are set and the scene load starts.
		yield return 0;

		TransitionManager.Instance.enableTip = false;
		TransitionManager.Instance.enableLoadingText = true;

		TransitionManager.Instance.FadInTime = 1.5f;
		TransitionManager.Instance.FadOutTime = 1.5f;
		TransitionManager.Instance.SplashScreenWaitingTime = 0.0f; 

		TransitionManager.Instance.LoadScene("scene_mandlgo", true);
	}
}
