/*
 * Runs one upgrade button for the selected car's tires. It draws the level bar, the next-level
 * label, the coin price and a max marker, and redraws them whenever the selected car changes. A
 * click does one of two things: if coins are short it opens the coin shop, otherwise it buys the
 * upgrade, redraws, and logs the new level to both analytics services.
 */
using UnityEngine;

public class ChagoStatsUpgradeTire : MonoBehaviour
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
			// fraction of limitTire.
			float tempCarNextLevelTire = AppGlobal.self.GetTempCarNextLevelTire();
			this.objectNextStatBar.GetComponent<UISlider>().value = tempCarNextLevelTire / AppGlobal.self.limitTire;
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
		if (AppGlobal.self.GetCarLvTire() == this.slider.numberOfSteps - 1)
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
		AppGlobal.self.BuyTireUpgrade(this.price);
		this.UpdateModify();
		this.SendFlurryLog();
	}

	private void UpdateLevelLabel()
	{
		if (AppGlobal.self.GetCarLvTire() == this.slider.numberOfSteps - 1)
		{
			this.labelLevel.text = string.Format("Lv.5");
		}
		else
		{
			// The label shows the stored level plus one, so stored level 3 reads Lv.4.
			this.labelLevel.text = string.Format("Lv.{0}", AppGlobal.self.GetCarLvTire() + 1);
		}
	}

	private void UpdatePrice()
	{
		// The price doubles with each level and scales with grade: grade 2 at level 1 gives 100 *
		// 3 * 2 = 600.
		this.price = 100 * (AppGlobal.self.GetCarGrade() + 1) * (int)Mathf.Pow(2f, (float)AppGlobal.self.GetCarLvTire());
		this.labelPrice.text = string.Format("{0}", this.price);
	}

	private void SetMax()
	{
		if (AppGlobal.self.GetCarLvTire() == this.slider.numberOfSteps - 1)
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
		// Maps the level onto 0..1; with 5 steps, level 4 gives 4 / 4 = 1.
		this.slider.value = (float)AppGlobal.self.GetCarLvTire() / (float)(this.slider.numberOfSteps - 1);
		this.UpdatePrice();
		this.UpdateLevelLabel();
		this.SetMax();
	}

	private void SendFlurryLog()
	{
		// The level is read after the purchase, so the level just reached is logged; any other
		// value logs nothing.
		switch (AppGlobal.self.GetCarLvTire())
		{
		case 1:
			FlurryManager.self.LogEventByPowerupsTire1();
			GoogleAnalytics.self.LogEventByPowerupsTire1();
			break;
		case 2:
			FlurryManager.self.LogEventByPowerupsTire2();
			GoogleAnalytics.self.LogEventByPowerupsTire2();
			break;
		case 3:
			FlurryManager.self.LogEventByPowerupsTire3();
			GoogleAnalytics.self.LogEventByPowerupsTire3();
			break;
		case 4:
			FlurryManager.self.LogEventByPowerupsTire4();
			GoogleAnalytics.self.LogEventByPowerupsTire4();
			break;
		case 5:
			FlurryManager.self.LogEventByPowerupsTire5();
			GoogleAnalytics.self.LogEventByPowerupsTire5();
			break;
		}
	}
}
