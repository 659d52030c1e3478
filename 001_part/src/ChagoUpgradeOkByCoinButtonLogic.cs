/*
 * Confirms a coin-paid upgrade of the selected car, then loads scene_mandlgo. When
 * CanUpgradeCarByCoin fails, it passes the click to the coin button instead.
 */
using UnityEngine;
using System.Collections;

public class ChagoUpgradeOkByCoinButtonLogic : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		GetComponent<UIButton>().isEnabled = AppGlobal.self.CanUpgradeCarByLevel();
	}
	
	// Update is called once per frame
	void Update ()
	{
	

	}

	void OnEnable()
	{
		// Checked again on every enable, because the panel can be shown again after Start has run.
		GetComponent<UIButton>().isEnabled = AppGlobal.self.CanUpgradeCarByLevel();
	}

	void OnClick()
	{
		if (AppGlobal.self.CanUpgradeCarByCoin(AppGlobal.self.myCarTempID))
		{
			AppGlobal.self.firstAssem = true;

			AppGlobal.self.UpgradeCarByCoin(AppGlobal.self.myCarTempID);
			// Disabled at once so that a second click during the delayed transition cannot repeat
			// the upgrade.
			GetComponent<UIButton>().isEnabled = false;

			FlurryManager.self.LogEventByUpgradeCarWithCoin();
			GoogleAnalytics.self.LogEventByUpgradeCarWithCoin();

			StartCoroutine("TaskTransitionDelay");
		}
		else
		{
			// Find returns null for a missing or inactive object, and then the click does nothing.
			GameObject objCoinButton = GameObject.Find("CoinButton");
			if (objCoinButton)
				objCoinButton.SendMessage("OnClick");
		}
	}

	IEnumerator TaskTransitionDelay()
	{
		// Waits one frame before it sets up and starts the scene load.
		yield return 0;

		TransitionManager.Instance.enableTip = false;
		TransitionManager.Instance.enableLoadingText = true;
		TransitionManager.Instance.FadInTime = 1.5f;
		TransitionManager.Instance.FadOutTime = 1.5f;
		TransitionManager.Instance.SplashScreenWaitingTime = 0.0f;
		TransitionManager.Instance.LoadScene("scene_mandlgo", true);
	}
}
