/*
 * Steps AppGlobal.self.SelectModel up toward MAX_GRADE - 1 and disables the button at that value.
 * Each frame, Update turns the button back on when the value drops below the limit again.
 */
using UnityEngine;

public class ChagoModelRightButtonLogic : MonoBehaviour
{
	void Start ()
	{
		if (AppGlobal.self.SelectModel == AppGlobal.self.MAX_GRADE - 1)
		{
			this.GetComponent<UIButton>().isEnabled = false;
		}
	}
	
	void Update ()
	{
		if (this.GetComponent<UIButton>().isEnabled == false && AppGlobal.self.SelectModel < AppGlobal.self.MAX_GRADE - 1)
		{
			this.GetComponent<UIButton>().isEnabled = true;
		}
		else if (this.GetComponent<UIButton>().isEnabled == true)
		{
			CheckEnable();
		}
	}

	void OnClick()
	{
		// For example, with MAX_GRADE 5 the model can rise as far as 4, and the button turns off
		// when it reaches 4.
		if (AppGlobal.self.SelectModel < AppGlobal.self.MAX_GRADE - 1)
		{
			AppGlobal.self.SelectModel ++;
			
			CheckEnable();
		}
	}

	void CheckEnable()
	{
		if (AppGlobal.self.SelectModel == AppGlobal.self.MAX_GRADE - 1)
		{
			this.GetComponent<UIButton>().isEnabled = false;
		}
	}
}
