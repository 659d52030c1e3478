/*
 * Registers its parent as the current popup when enabled, and on click hides both content panels
 * and then the whole shop panel.
 */
using UnityEngine;

public class ChagoShopCloseButtonLogic : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectShopPanel;
    public GameObject objectCoinContent;
    public GameObject objectCashContent;

    #endregion

    #region <Unity System Function>

    void OnEnable()
    {
        ChagoInputManager.self.SetPopup(transform.parent.gameObject);
    }

    #endregion

    void OnClick()
    {
        // 컨텐츠을 전부 비활성화.
        objectCashContent.SetActive(false);
        // Both panels are cleared so the shop reopens with neither content panel showing.
        objectCoinContent.SetActive(false);

        // 상점 전체 판넬을 비활성화.
        objectShopPanel.SetActive(false);
    }
}
