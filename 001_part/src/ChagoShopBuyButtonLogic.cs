using UnityEngine;

/// <summary>
/// Shop purchase button; the sku is built from the item kind and index.
/// </summary>
public class ChagoShopBuyButtonLogic : MonoBehaviour
{
    #region <Inspector Variable>

    /// <summary>
    /// Appended to the kind, so index 2 with isCoin gives the sku "coin2".
    /// </summary>
    public int index;
    public bool isCoin;
    public bool isGem;
    
    #endregion

    #region <System Variable>

    private GameObject objectWaiting;

    #endregion
    #region <Unity System Function>

    void Start()
    {
        // Find only sees active objects, so the waiting window must be active when this starts or
        // it is never shown.
        objectWaiting = GameObject.Find("WaitingShop");
    }

    #endregion

    void OnClick()
    {
        // isCoin takes priority; with neither flag set a click does nothing.
        if (isCoin)
        {
            // 기다리는 창을 표시한다.
            if (objectWaiting)
            {
                objectWaiting.SetActive(true);
            }

            // 결제를 위한 데이터를 세팅한다.
            string sku = "coin" + index.ToString();
            // The sku is stored on GBilling before payment starts, and the order sheet later reads
            // it back from there.
            GBilling.self.sku = sku;

            // 결제할 아이템의 정보로 액손 결제 함수를 호출.
            ObveniaHash.PayLoad(sku);
        }
        else if (isGem)
        {
            // 기다리는 창을 표시한다.
            if (objectWaiting)
            {
                objectWaiting.SetActive(true);
            }

            // 결제를 위한 데이터를 세팅한다.
            string sku = "gem" + index.ToString();
            GBilling.self.sku = sku;

            // 결제할 아이템의 정보로 액손 결제 함수를 호출.
            ObveniaHash.PayLoad(sku);
        }
    }
}
