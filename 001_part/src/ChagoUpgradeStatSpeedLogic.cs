/*
 * Fills the current-grade and next-grade speed bars once, at Start, each scaled by limitSpeed into
 * the slider's value.
 */
using UnityEngine;

public class ChagoUpgradeStatSpeedLogic : MonoBehaviour
{
	public UISlider curBar;
	public UISlider nextBar;

	void Start ()
	{
		float curVal = AppGlobal.self.GetTempCarCurGradeSpeed();
		this.curBar.value = curVal / AppGlobal.self.limitSpeed;

		float nextVal = AppGlobal.self.GetTempCarNextGradeSpeed();
		this.nextBar.value = nextVal / AppGlobal.self.limitSpeed;
	}

	void Update ()
	{
	
	}
}
