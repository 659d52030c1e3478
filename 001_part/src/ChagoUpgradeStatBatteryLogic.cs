/*
 * Fills the current-grade and next-grade battery bars once, at Start, each as a fraction of
 * limitBattery.
 */
using UnityEngine;

public class ChagoUpgradeStatBatteryLogic : MonoBehaviour
{
	public UISlider curBar;
	public UISlider nextBar;
	
	void Start ()
	{
		float curVal = AppGlobal.self.GetTempCarCurGradeBattery();
		this.curBar.value = curVal / AppGlobal.self.limitBattery;

		float nextVal = AppGlobal.self.GetTempCarNextGradeBattery();
		this.nextBar.value = nextVal / AppGlobal.self.limitBattery;
	}
	
	void Update ()
	{
	}
}
