using UnityEngine;

/// <summary>
/// One half of a shield/booster selector pair; selecting one re-enables the other's select button.
/// </summary>
public class ChagoShieldSelectButtonLogic : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectBooster;
    public GameObject objectButton;
    public GameObject objectSelect;

    #endregion

    #region <Unity System Function>

    void Start()
    {
        // Starts disabled, so shield begins as the selected option.
        GetComponent<UIButton>().isEnabled = false;
    }

    void Update()
    {
    }

    #endregion

    void OnClick()
    {
        // 나를 비활성화 한다.
        GetComponent<UIButton>().isEnabled = false;

        // 버튼을 보여준다.
        objectButton.SetActive(true);

        // 셀렉트 마크를 보여준다.
        objectSelect.SetActive(true);

        // 부스터의 버튼을 보여준다.
        objectBooster.GetComponent<ChagoBoosterSelectButtonLogic>().Hide();

        // 부스터 셀렉트 버튼이 활성화된다.
        objectBooster.GetComponent<UIButton>().isEnabled = true;
    }

    /// <summary>
    /// Called by the booster selector to deselect shield; the select button state is set by the
    /// other side.
    /// </summary>
    public void Hide()
    {
        // 버튼과 셀렉트 마크를 감춘다.
        objectButton.SetActive(false);
        objectSelect.SetActive(false);
    }
}
