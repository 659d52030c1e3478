/*
 * Activates the assigned coin tab object when clicked; this class never deactivates it.
 */
using UnityEngine;

public class ChagoShopCoinTabLogic : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectCoinTab;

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
        // 코인 탭을 활성화.
        objectCoinTab.SetActive(true);
    }
}
