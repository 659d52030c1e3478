/*
 * Drives the bolt upgrade button. The slider shows the current grade as a fraction of its steps,
 * one label shows the next price and another the bolt multiplier. A click buys one grade through
 * AppGlobal if the coins suffice, then refreshes the price and multiplier. At the last slider step
 * it switches to the max state, hiding this button and its price and showing the max marker.
 */
using UnityEngine;

public class EnchantBolt : MonoBehaviour
{
    #region <Inspector Variable>

    public UISlider slider;
    public UILabel label;
    public UILabel labelMultifly;
    public GameObject objectMax;
    public GameObject objectPrice;

    #endregion

    #region <System Variable>

    private int price;

    #endregion

    #region <Unity Function>

    void Start()
    {
        // The top grade is numberOfSteps - 1; with 6 steps, grade 2 gives a value of 2 / 5 = 0.4.
        slider.value = (float)AppGlobal.self.BoltGrade / (float)(slider.numberOfSteps - 1);

        UpdateMultifly();

        if (AppGlobal.self.BoltGrade == slider.numberOfSteps - 1)
        {
            SetMax();
            return;
        }

        UpdatePrice();
    }

    void Update()
    {
        if (slider.gameObject.activeSelf)
        {
            slider.value = (float)AppGlobal.self.BoltGrade / (float)(slider.numberOfSteps - 1);
        }
    }

    void OnEnable()
    {
        UpdatePrice();
    }

    void OnClick()
    {
        if (AppGlobal.self.BoltGrade == slider.numberOfSteps - 1)
        {
            return;
        }

        if (AppGlobal.self.MyCoin < price)
        {
            GameObject coinButton = GameObject.Find("CoinButton");

            if (coinButton)
            {
                coinButton.SendMessage("OnClick");
            }

            return;
        }

        // 값을 갱신한다.
        AppGlobal.self.BuyBoltUpgrade(price);

        slider.value = (float)AppGlobal.self.BoltGrade / (float)(slider.numberOfSteps - 1);
       
        UpdatePrice();
        UpdateMultifly();

        FlurryManager.self.LogEventBySkillUpBolt();
        GoogleAnalytics.self.LogEventBySkillUpBolt();

        if (AppGlobal.self.BoltGrade == slider.numberOfSteps - 1)
        {
            SetMax();
            return;
        }
    }
    #endregion

    #region <Custom Funciton>

    private void UpdateMultifly()
    {
        if (AppGlobal.self.BoltGrade == slider.numberOfSteps - 1)
        {
            // At the top grade the multiplier is a fixed x6; below it, it is grade + 2, so grade 0
            // shows x2 and grade 3 shows x5.
            labelMultifly.text = string.Format("x{0}", 6);
        }
        else
        {
            labelMultifly.text = string.Format("x{0}", AppGlobal.self.BoltGrade + 2);
        }

    }

    private void UpdatePrice()
    {
        // The price doubles per grade: 500 at grade 0, 1000 at grade 1, 4000 at grade 3.
        price = 500 * (int)Mathf.Pow(2.0f, (float)AppGlobal.self.BoltGrade);
        label.text = string.Format("{0}", price);
    }

    /// <summary>
    /// 맥스 상태로 만든다.
    /// </summary>
    private void SetMax()
    {
        gameObject.SetActive(false);

        objectPrice.SetActive(false);
        objectMax.SetActive(true);
    }

    #endregion
}
