/*
 * Steps AppGlobal.self.SelectModel down and disables the button at 0. Each frame, Update turns the
 * button back on when other code raises the value above 0.
 */
using UnityEngine;

public class ChagoModelLeftButtonLogic : MonoBehaviour
{
	void Start ()
	{
		if (AppGlobal.self.SelectModel == 0)
		{
			this.GetComponent<UIButton>().isEnabled = false;
		}
	}
	
	void Update ()
	{
		// Polling each frame keeps the button's state matched to changes made by the right button.
		if (this.GetComponent<UIButton>().isEnabled == false && AppGlobal.self.SelectModel > 0)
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
		if (AppGlobal.self.SelectModel > 0)
		{
			AppGlobal.self.SelectModel --;

			CheckEnable();
		}
	}

	void CheckEnable()
	{
		if (AppGlobal.self.SelectModel == 0)
		{
			this.GetComponent<UIButton>().isEnabled = false;
		}
	}
}
