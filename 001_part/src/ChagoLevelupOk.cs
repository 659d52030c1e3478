/*
 * Closes the level-up panel assigned in the inspector when this button is clicked.
 */
using UnityEngine;

public class ChagoLevelupOk : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectLevelupPanel;

    #endregion

    #region <Unity System Function>

    void Start()
    {
    }

    void Update()
    {
    }

    void OnClick()
    {
        objectLevelupPanel.SetActive(false);
    }

    #endregion
}
