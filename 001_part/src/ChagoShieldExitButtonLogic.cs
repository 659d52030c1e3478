/*
 * Registers its parent as the current popup with the input manager when enabled, and hides the
 * assigned window when clicked.
 */
using UnityEngine;

public class ChagoShieldExitButtonLogic : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectWindow;

    #endregion

    #region <Unity System Function>

    void OnEnable()
    {
        ChagoInputManager.self.SetPopup(transform.parent.gameObject);
    }

    #endregion

    void OnClick()
    {
        // 윈도우를 가린다.
        objectWindow.SetActive(false);
    }
}
