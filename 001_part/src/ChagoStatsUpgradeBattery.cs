/*
 * Runs an upgrade button for the selected car's battery level, reading and changing all state
 * through AppGlobal.self. UpdateModify refreshes the slider, price, level label and max-level
 * visibility. It runs on Start, after each purchase, and whenever Update sees the selected car ID
 * change; on other frames Update fills the next-level bar. A click buys only below the top slider
 * step and with enough coins, then refreshes and logs the new level.
 */
using UnityEngine;

public class ChagoStatsUpgradeBattery : MonoBehaviour {
	
	
	public UISlider slider;
	public UILabel labelPrice;
	public UILabel labelLevel;
	
	public GameObject objectNextStatBar;
	public GameObject objectMax;
	public GameObject objectPrice;

	
	private int price;
	
	/// <summary>
	/// -1 makes the first Update treat the car as changed unless the ID is itself -1.
	/// </summary>
	private int index = -1;
	
	// Use this for initialization
	void Start () {
		UpdateModify();
	}
	
	// Update is called once per frame
	void Update () {
		if(index != AppGlobal.self.myCarTempID) {
			index = AppGlobal.self.myCarTempID;
			UpdateModify();
		} else {
			float tempCarNextLevelBattery = AppGlobal.self.GetTempCarNextLevelBattery();
			objectNextStatBar.GetComponent<UISlider>().value = tempCarNextLevelBattery / AppGlobal.self.limitBattery;
		}
	}
	
	void OnEnable() {
		objectNextStatBar.SetActive(true);
	}
	
	void OnDisable() {
		objectNextStatBar.SetActive(false);
	}
	
	private void OnClick() {
		if (AppGlobal.self.GetCarLvBattery() == slider.numberOfSteps - 1) {
			return;			
		}
		if (AppGlobal.self.MyCoin < price) {
			GameObject go = GameObject.Find("CoinButton");
			if (go) go.SendMessage("OnClick");
			return;
		}
		AppGlobal.self.BuyBatteryUpgrade(price);
		UpdateModify();
		SendFlurryLog();
	}
	
	private void UpdateLevelLabel() {
		if (AppGlobal.self.GetCarLvBattery() ==  slider.numberOfSteps - 1) {
			labelLevel.text = string.Format("Lv.5");
		} else {
			labelLevel.text = string.Format("Lv.{0}", AppGlobal.self.GetCarLvBattery() + 1);
		}
	}
	
	private void UpdatePrice() {
		// Price doubles per level and scales with grade plus one: grade 1 at level 2 gives 100 * 2
		// * 4 = 800.
		price = 100 * (AppGlobal.self.GetCarGrade() + 1) * (int)Mathf.Pow(2, AppGlobal.self.GetCarLvBattery());
		labelPrice.text = string.Format("{0}", price);
	}
	
	private void SetMax() {
		if (AppGlobal.self.GetCarLvBattery() == slider.numberOfSteps - 1) {
			objectMax.SetActive(true);
			objectPrice.SetActive(false);
			// Deactivating this object also runs OnDisable, which hides the next-level bar.
			gameObject.SetActive(false);
		} else {
			objectMax.SetActive(false);
			objectPrice.SetActive(true);
		}
	}
	
	private void UpdateModify() {
		slider.value = (float)AppGlobal.self.GetCarLvBattery() / ( (float)slider.numberOfSteps - 1);
		UpdatePrice();
		UpdateLevelLabel();
		SetMax();
	}
	
	private void SendFlurryLog() {
		// Reads the level after the purchase, so buying from level 0 logs the level-1 events;
		// other levels log nothing.
		switch (AppGlobal.self.GetCarLvBattery()) {
			case 1:
				FlurryManager.self.LogEventByPowerupsBattery1();
				GoogleAnalytics.self.LogEventByPowerupsBattery1();
				break;
			case 2:
				FlurryManager.self.LogEventByPowerupsBattery2();
				GoogleAnalytics.self.LogEventByPowerupsBattery2();
				break;
			case 3:
				FlurryManager.self.LogEventByPowerupsBattery3();
				GoogleAnalytics.self.LogEventByPowerupsBattery3();
				break;
			case 4:
				FlurryManager.self.LogEventByPowerupsBattery4();
				GoogleAnalytics.self.LogEventByPowerupsBattery4();
				break;
			case 5:
				FlurryManager.self.LogEventByPowerupsBattery5();
				GoogleAnalytics.self.LogEventByPowerupsBattery5();
				break;
		}
	}
}
