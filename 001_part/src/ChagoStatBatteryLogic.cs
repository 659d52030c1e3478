using UnityEngine;

/// <summary>
/// Battery stat bar for the car being viewed, scaled against the global battery limit.
/// </summary>
public class ChagoStatBatteryLogic : MonoBehaviour {
	private float curBattery;
	
	public UISlider curBar;
	
	// Use this for initialization
	void Start () {
		curBattery = AppGlobal.self.GetTempCarBattery();
		curBar.value = curBattery / AppGlobal.self.limitBattery;
	}
	
	// Update is called once per frame
	void Update () {
		// The slider is rewritten only when the value changes, not every frame; e.g. battery 30
		// with limit 120 gives a bar value of 0.25.
		if( curBattery != AppGlobal.self.GetTempCarBattery() ){
			curBattery = AppGlobal.self.GetTempCarBattery();
			curBar.value = curBattery / AppGlobal.self.limitBattery;
		}
	}
}
