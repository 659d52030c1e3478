/*
 * Confirms a gem-paid upgrade of the selected car and loads scene_mandlgo, or passes the click to
 * the active CashButton when CanUpgradeCarByGem fails.
 */
using UnityEngine;
using System.Collections;

public class ChagoUpgradeOkByGemButtonLogic : MonoBehaviour
{
	public GameObject objectPrice; //set - in inspector

	void OnEnable()
	{
		// The price is written only on enable. N0 adds group separators and no decimals, so 1500
		// shows as "1,500" in an English culture.
		objectPrice.GetComponent<UILabel>().text = string.Format("{0:N0}",AppGlobal.self.GetCarUpgradePriceByGem(AppGlobal.self.myCarTempID));
	}

	void OnClick()
	{
		if (AppGlobal.self.CanUpgradeCarByGem(AppGlobal.self.myCarTempID))
		{
			AppGlobal.self.firstAssem = true;

			AppGlobal.self.UpgradeCarByGem(AppGlobal.self.myCarTempID);
			// Turned off right away so that repeated clicks before the scene changes do not
			// upgrade again.
			GetComponent<UIButton>().isEnabled = false;

			FlurryManager.self.LogEventByUpgradeCarWithGem();
			GoogleAnalytics.self.LogEventByUpgradeCarWithGem();

			StartCoroutine("TaskTransitionDelay");
		}
		else
		{
			GameObject objCashButton = GameObject.Find("CashButton");
			if (objCashButton)
				objCashButton.SendMessage("OnClick");
		}
	}

	IEnumerator TaskTransitionDelay()
	{
		// The transition settings and LoadScene run one frame after the click.
		yield return 0;

		TransitionManager.Instance.enableTip = false;
		TransitionManager.Instance.enableLoadingText = true;
		TransitionManager.Instance.FadInTime = 1.5f;
		TransitionManager.Instance.FadOutTime = 1.5f;
		TransitionManager.Instance.SplashScreenWaitingTime = 0.0f;
		TransitionManager.Instance.LoadScene("scene_mandlgo", true);
	}
}
