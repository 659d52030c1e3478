/*
 * Sets the current-grade and next-grade motor bars once, at Start, as fractions of limitMotor, so
 * 30 against 120 gives 0.25.
 */
using UnityEngine;

public class ChagoUpgradeStatMotorLogic : MonoBehaviour
{
	public UISlider curBar;
	public UISlider nextBar;

	void Start ()
	{
		float curVal = AppGlobal.self.GetTempCarCurGradeMotor();
		this.curBar.value = curVal / AppGlobal.self.limitMotor;

		float nextVal = AppGlobal.self.GetTempCarNextGradeMotor();
		this.nextBar.value = nextVal / AppGlobal.self.limitMotor;
	}

	void Update ()
	{
	}
}
