/*
 * Registers its parent as the current sub-popup when enabled and hides that parent when clicked.
 */
using UnityEngine;

public class ChagoStatsUpgradeClose : MonoBehaviour
{
    #region <Unity System Function>

    void OnEnable()
    {
        ChagoInputManager.self.SetSubPopup(transform.parent.gameObject);
    }

    #endregion

    void OnClick()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
