/*
 * Picks one of three actions for the selected car. If the car is already upgraded, it is rebuilt
 * with firstAssem set to false. If it can be bought with coins, it is bought with firstAssem set
 * to true. Both of these paths log analytics and load the assembly scene. If neither applies, a
 * click is sent to the object named CoinButton.
 */
using UnityEngine;

public class ChagoMandlgoButtonLogic : MonoBehaviour
{
	public GameObject objectOffscreen;

	void OnClick ()
	{
		if(AppGlobal.self.IsUpgradedCar(AppGlobal.self.myCarTempID))
		{
			AppGlobal.self.firstAssem = false;
			objectOffscreen.SetActive(true);

			FlurryManager.self.LogEventByRebuildCar();
			GoogleAnalytics.self.LogEventByRebuildCar();

			TaskTransitionDelay();
		}
		else if(AppGlobal.self.CanPurchaseCarByCoin(AppGlobal.self.myCarTempID))
		{
			AppGlobal.self.firstAssem = true;
			objectOffscreen.SetActive(true);
			AppGlobal.self.BuyCarByCoin(AppGlobal.self.myCarTempID, false);

			FlurryManager.self.LogEventByPurchaseCar();
			GoogleAnalytics.self.LogEventByPurchaseCar();
			
			TaskTransitionDelay();
		}
		else
		{
			GameObject btn = GameObject.Find("CoinButton");
			// If no object named CoinButton exists in the scene, nothing happens.
			if(btn)
			{
				btn.SendMessage("OnClick");
			}
		}
	}

	/// <summary>
	/// Runs at once, not as a coroutine. Unlike the other transitions, it leaves
	/// SplashScreenWaitingTime as it is.
	/// </summary>
	void TaskTransitionDelay()
	{
		TransitionManager.Instance.enableTip = false;
		TransitionManager.Instance.enableLoadingText = true;
		
		TransitionManager.Instance.FadInTime = 1.5f;
		TransitionManager.Instance.FadOutTime = 1.5f;
		
		TransitionManager.Instance.LoadScene("scene_mandlgo", true);
	}
}
