/*
 * Sells a coin multiplier upgrade that is bought once. Whenever the stored multiplier is above 1,
 * at start or on enable, the button switches to its max state. On click, if AppGlobal reports that
 * the purchase is not possible, OnClick is sent to the object named CashButton instead.
 */
using UnityEngine;

public class EnchantCoin : MonoBehaviour 
{
    #region <Inspector Variable>

    public GameObject objectMax;
    public GameObject objectPrice;

	#endregion
	
	#region <Unity Function>

    void Start()
    {
        if (AppGlobal.self.CoinMultifly > 1)
        {
            SetMax();
        }
    }

    void Update()
    {
    }

    void OnEnable()
    {
        if (AppGlobal.self.CoinMultifly > 1)
        {
            SetMax();
        }
    }

    void OnClick()
    {
        if (AppGlobal.self.CanBuyCoinMultifly() == false)
        {
            GameObject cashButton = GameObject.Find("CashButton");
            
            if (cashButton)
            {
                cashButton.SendMessage("OnClick");
            }

            return;
        }

        // 소지금액을 차감하고 다음 배수를 활성 시킨다.
        SetMax();

        // The button is already hidden by SetMax when the purchase is recorded, so it cannot be
        // clicked again.
        AppGlobal.self.BuyCoinMultifly();

        FlurryManager.self.LogEventBySkillUpCoin();
        GoogleAnalytics.self.LogEventBySkillUpCoin();
    }

    #endregion

    #region <Custom Funciton>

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
