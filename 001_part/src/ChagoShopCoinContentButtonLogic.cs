/*
 * Switches the shop to coin content on click by showing the coin panel and hiding the cash panel,
 * so only one of them is visible.
 */
using UnityEngine;

public class ChagoShopCoinContentButtonLogic : MonoBehaviour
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
        // 코인 컨텐츠를 표시한다.
        objectCoinContent.SetActive(true);
        // 캐쉬 컨텐츠를 감춘다.
        objectCashContent.SetActive(false);
    }
}
