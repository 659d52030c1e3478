/*
 * Drives the klaxon upgrade button in the same way as the booster: the slider shows the grade as a
 * fraction of its steps, the label shows a price that doubles per grade, and the last step
 * switches to the max state. Until mission 6 is reached, the button starts disabled.
 */
using UnityEngine;

public class EnchantKlaxon : MonoBehaviour 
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
        slider.value = (float)AppGlobal.self.KlaxonGrade / (float)(slider.numberOfSteps - 1);

        if (AppGlobal.self.KlaxonGrade == slider.numberOfSteps - 1)
        {
            SetMax();
            return;
        }

        UpdatePrice();

        // 6 미션 이상 클리어하여 경적을 해금할 때까지는 버튼이 작동되지 않도록 한다.
        if (AppGlobal.self.MissionNumber < 6)
        {
            // The button is disabled only here in Start and is never re-enabled in this class; the
            // check is skipped when the klaxon is already at max.
            GetComponent<UIButton>().isEnabled = false;
        }
    }

    void Update()
    {
        if (slider.gameObject.activeSelf)
        {
            slider.value = (float)AppGlobal.self.KlaxonGrade / (float)(slider.numberOfSteps - 1);
        }
    }

    void OnEnable()
    {
        UpdatePrice();
    }

    void OnClick()
    {
        if (AppGlobal.self.KlaxonGrade == slider.numberOfSteps - 1)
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
        AppGlobal.self.BuyKlaxonUpgrade(price);

        slider.value = (float)AppGlobal.self.KlaxonGrade / (float)(slider.numberOfSteps - 1);
       
        UpdatePrice();

        FlurryManager.self.LogEventBySkillUpKlaxon();
        GoogleAnalytics.self.LogEventBySkillUpKlaxon();

        if (AppGlobal.self.KlaxonGrade == slider.numberOfSteps - 1)
        {
            SetMax();
            return;
        }
    }
    #endregion

    #region <Custom Funciton>

    private void UpdatePrice()
    {
        // 400 at grade 0, doubling per grade: 800 at grade 1, 1600 at grade 2.
        price = 400 * (int)Mathf.Pow(2.0f, (float)AppGlobal.self.KlaxonGrade);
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
