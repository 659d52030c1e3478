/*
 * Runs one upgrade button for the selected car's motor. It draws the level bar, the next-level
 * label, the coin price and a max marker, and redraws them whenever the selected car changes. A
 * click does one of two things: if coins are short it opens the coin shop, otherwise it buys the
 * upgrade, redraws, and logs the new level to both analytics services.
 */
using UnityEngine;

public class ChagoStatsUpgradeMotor : MonoBehaviour
{
	public UISlider slider;

	public UILabel labelPrice;

	public UILabel labelLevel;

	public GameObject objectNextStatBar;

	public GameObject objectMax;

	public GameObject objectPrice;

	private int price;

	/// <summary>
	/// -1 matches no car id, so the first Update always redraws.
	/// </summary>
	private int index = -1;

	private void Start()
	{
		this.UpdateModify();
	}

	private void Update()
	{
		if (this.index != AppGlobal.self.myCarTempID)
		{
			this.index = AppGlobal.self.myCarTempID;
			this.UpdateModify();
		}
		else
		{
			// While the same car stays selected, the preview bar is refreshed every frame as a
			// fraction of limitMotor.
			float tempCarNextLevelMotor = AppGlobal.self.GetTempCarNextLevelMotor();
			this.objectNextStatBar.GetComponent<UISlider>().value = tempCarNextLevelMotor / AppGlobal.self.limitMotor;
		}
	}

	private void OnEnable()
	{
		this.objectNextStatBar.SetActive(true);
	}

	private void OnDisable()
	{
		this.objectNextStatBar.SetActive(false);
	}

	private void OnClick()
	{
		// The top level is numberOfSteps - 1, and clicks at that level do nothing.
		if (AppGlobal.self.GetCarLvMotor() == this.slider.numberOfSteps - 1)
		{
			return;
		}
		if (AppGlobal.self.MyCoin < this.price)
		{
			// Coin buying is started by sending OnClick to the object named CoinButton; if no such
			// object exists, the click is dropped.
			GameObject objectCoinButton = GameObject.Find("CoinButton");
			if (objectCoinButton)
			{
				objectCoinButton.SendMessage("OnClick");
			}
			return;
		}
		AppGlobal.self.BuyMotorUpgrade(this.price);
		this.UpdateModify();
		this.SendFlurryLog();
	}

	private void UpdateLevelLabel()
	{
		if (AppGlobal.self.GetCarLvMotor() == this.slider.numberOfSteps - 1)
		{
			this.labelLevel.text = string.Format("Lv.5");
		}
		else
		{
			// The label shows the stored level plus one, so stored level 2 reads Lv.3.
			this.labelLevel.text = string.Format("Lv.{0}", AppGlobal.self.GetCarLvMotor() + 1);
		}
	}

	private void UpdatePrice()
	{
		// The price doubles with each level and scales with grade: grade 1 at level 2 gives 100 *
		// 2 * 4 = 800.
		this.price = 100 * (AppGlobal.self.GetCarGrade() + 1) * (int)Mathf.Pow(2f, (float)AppGlobal.self.GetCarLvMotor());
		this.labelPrice.text = string.Format("{0}", this.price);
	}

	private void SetMax()
	{
		if (AppGlobal.self.GetCarLvMotor() == this.slider.numberOfSteps - 1)
		{
			this.objectMax.SetActive(true);
			this.objectPrice.SetActive(false);
			// At max the button hides itself, which also hides the preview bar through OnDisable.
			gameObject.SetActive(false);
		}
		else
		{
			this.objectMax.SetActive(false);
			this.objectPrice.SetActive(true);
		}
	}

	private void UpdateModify()
	{
		// Maps the level onto 0..1; with 5 steps, level 2 gives 2 / 4 = 0.5.
		this.slider.value = (float)AppGlobal.self.GetCarLvMotor() / (float)(this.slider.numberOfSteps - 1);
		this.UpdatePrice();
		this.UpdateLevelLabel();
		this.SetMax();
	}

	private void SendFlurryLog()
	{
		// The level is read after the purchase, so the level just reached is logged; any other
		// value logs nothing.
		switch (AppGlobal.self.GetCarLvMotor())
		{
		case 1:
			FlurryManager.self.LogEventByPowerupsMotor1();
			GoogleAnalytics.self.LogEventByPowerupsMotor1();
			break;
		case 2:
			FlurryManager.self.LogEventByPowerupsMotor2();
			GoogleAnalytics.self.LogEventByPowerupsMotor2();
			break;
		case 3:
			FlurryManager.self.LogEventByPowerupsMotor3();
			GoogleAnalytics.self.LogEventByPowerupsMotor3();
			break;
		case 4:
			FlurryManager.self.LogEventByPowerupsMotor4();
			GoogleAnalytics.self.LogEventByPowerupsMotor4();
			break;
		case 5:
			FlurryManager.self.LogEventByPowerupsMotor5();
			GoogleAnalytics.self.LogEventByPowerupsMotor5();
			break;
		}
	}
}
