/*
 * Registers its parent as the current popup when enabled and hides the enchant window on click.
 */
using UnityEngine;

public class EnchantExit : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectEnchantWindow;

    #endregion

    #region <Unity System Function>

    void OnEnable()
    {
        ChagoInputManager.self.SetPopup(transform.parent.gameObject);
    }

    #endregion

    void OnClick()
    {
        objectEnchantWindow.SetActive(false);
    }
}
