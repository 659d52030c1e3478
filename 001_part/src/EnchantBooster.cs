/*
 * Drives the booster upgrade button. The slider shows the current grade as a fraction of its steps
 * and the label the next price. A click buys one grade through AppGlobal if the coins suffice,
 * otherwise it sends OnClick to the CoinButton object. At the last slider step it switches to the
 * max state, hiding this button and its price and showing the max marker.
 */
using UnityEngine;

public class EnchantBooster : MonoBehaviour 
{
    #region <Inspector Variable>

    public GameObject objectMax;
    public GameObject objectPrice;

    public UISlider slider;
    public UILabel label;
    
    #endregion

    #region <System Variable>

    private int price;

    #endregion

    #region <Unity Function>

    void Start()
    {
        slider.value = (float)AppGlobal.self.BoosterGrade / (float)(slider.numberOfSteps - 1);

        if (AppGlobal.self.BoosterGrade == slider.numberOfSteps - 1)
        {
            SetMax();
            return;
        }

        UpdatePrice();
    }

    void Update()
    {
        // Keeps the slider in step with grade changes made elsewhere while the slider is shown.
        if (slider.gameObject.activeSelf)
        {
            slider.value = (float)AppGlobal.self.BoosterGrade / (float)(slider.numberOfSteps - 1);
        }
    }

    void OnEnable()
    {
        UpdatePrice();
    }

    void OnClick()
    {
        if (AppGlobal.self.BoosterGrade == slider.numberOfSteps - 1)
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
        AppGlobal.self.BuyBoosterUpgrade(price);

        slider.value = (float)AppGlobal.self.BoosterGrade / (float)(slider.numberOfSteps - 1);
        
        UpdatePrice();

        FlurryManager.self.LogEventBySkillUpBooster();
        GoogleAnalytics.self.LogEventBySkillUpBooster();

        if (AppGlobal.self.BoosterGrade == slider.numberOfSteps - 1)
        {
            SetMax();
            return;
        }
    }
    #endregion

    #region <Custom Funciton>

    private void UpdatePrice()
    {
        // The price doubles per grade: 400 at grade 0, 800 at grade 1, 3200 at grade 3.
        price = 400 * (int)Mathf.Pow(2.0f, (float)AppGlobal.self.BoosterGrade);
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
