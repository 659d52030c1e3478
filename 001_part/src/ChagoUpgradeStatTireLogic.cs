/*
 * Sets the current-grade and next-grade tire bars once, at Start, as fractions of limitTire, so
 * they do not refresh later.
 */
using UnityEngine;

public class ChagoUpgradeStatTireLogic : MonoBehaviour
{
	public UISlider curBar;
	public UISlider nextBar;
	
	void Start ()
	{
		float curVal = AppGlobal.self.GetTempCarCurGradeTire();
		this.curBar.value = curVal / AppGlobal.self.limitTire;

		float nextVal = AppGlobal.self.GetTempCarNextGradeTire();
		this.nextBar.value = nextVal / AppGlobal.self.limitTire;
	}

	void Update ()
	{
	}
}
