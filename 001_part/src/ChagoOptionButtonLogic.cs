/*
 * Opens the options window assigned in the inspector when this button is clicked.
 */
using UnityEngine;

public class ChagoOptionButtonLogic : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectOptionWindow;

    #endregion

    void OnClick()
    {
        // 옵션 윈도우를 연다.
        objectOptionWindow.SetActive(true);
    }
}
