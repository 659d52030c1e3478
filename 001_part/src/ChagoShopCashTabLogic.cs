/*
 * Activates the assigned cash tab object when clicked; this class never deactivates it.
 */
using UnityEngine;

public class ChagoShopCashTabLogic : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectCashTab;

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
        // 캐쉬 탭을 활성화.
        objectCashTab.SetActive(true);
    }
}
