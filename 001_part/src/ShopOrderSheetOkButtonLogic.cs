/*
 * Submits the goods order from the order sheet. On click it disables itself, reads name, phone and
 * address from three labels, and passes them with the sku, order id and payload held by GBilling
 * to ObveniaHash.GoodsOrder. It then shows the waiting window, if one is found, and closes the
 * sheet with a reverse scale tween. OnEnable re-enables the button, so each opening of the sheet
 * allows one submit.
 */
using UnityEngine;
using System.Collections;

public class ShopOrderSheetOkButtonLogic : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectName;
    public GameObject objectPhone;
    public GameObject objectAddress;
    /// <summary>
    /// Activated by OnFinishedActiveTween once the sheet has opened, and deactivated as the sheet
    /// starts closing.
    /// </summary>
    public GameObject objectOffScreen;

    #endregion

    #region <Unity System Function>

    void Start()
    {   
    }

    void Update()
    {
    }

    void OnEnable() 
    {
        GetComponent<UIButton>().isEnabled = true;
    }

    #endregion

    void OnClick()
    {
        // 버튼을 비활성화.
        GetComponent<UIButton>().isEnabled = false;

        // 액손으로 상품을 주문한다.
        string name = objectName.GetComponent<UILabel>().text;
        string phoneNo = objectPhone.GetComponent<UILabel>().text;
        string address = objectAddress.GetComponent<UILabel>().text;

        ObveniaHash.GoodsOrder(
                                    GBilling.self.sku,
                                    GBilling.self.orderid, 
                                    GBilling.self.payload, 
                                    name,
                                    address,
                                    phoneNo
                                );

        // 기다리는 창을 표시한다.
        GameObject objectWaiting = GameObject.Find("WaitingShop");

        if (objectWaiting)
        {
            objectWaiting.SetActive(true);
        }

        // 시트를 가린다.
        StartCoroutine("TaskHideSheet");
	}

    IEnumerator TaskHideSheet()
    {
        // 오프스크린을 비 활성화.
        objectOffScreen.SetActive(false);

        transform.parent.GetComponent<TweenScale>().PlayReverse();

        // The wait gives the reverse tween time to play before the sheet is deactivated.
        yield return new WaitForSeconds(0.5f);

        transform.parent.gameObject.SetActive(false);
    }

    public void OnFinishedActiveTween()
    {
        // 시트가 활성화됬으면 오프 스크린을 비활성 시킨다.
        objectOffScreen.SetActive(true);
    }
}
