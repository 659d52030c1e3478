/*
 * Switches the shop to cash content on click by showing the cash panel and hiding the coin panel,
 * so only one of them is visible.
 */
using UnityEngine;

public class ChagoShopCashContentButtonLogic : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectCoinContent;
    public GameObject objectCashContent;

    #endregion

    #region <Unity System Function>

    void Start()
    {
    }

    void Update()
    {
    }

    #endregion

    void OnClick()
    {
        // 캐쉬 컨텐츠를 표시한다.
        objectCashContent.SetActive(true);
        // 코인 컨텐츠를 감춘다.
        objectCoinContent.SetActive(false);
    }
}
