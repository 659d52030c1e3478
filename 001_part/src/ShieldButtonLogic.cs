/*
 * Opens the shield window assigned in the inspector when clicked.
 */
using UnityEngine;

public class ShieldButtonLogic : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectShieldWindow;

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
        objectShieldWindow.SetActive(true);
    }  
}
