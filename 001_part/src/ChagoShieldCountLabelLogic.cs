/*
 * Shows the global shield count in this label, rewriting the text only on frames where the count
 * differs from the last one shown.
 */
using UnityEngine;

public class ChagoShieldCountLabelLogic : MonoBehaviour
{
    #region <System Variable>

    private int shieldCount;

    #endregion

    #region <Unity System Function>

    void Start()
    {
    }

    void Update()
    {
        // UI를 갱신한다.
        if (shieldCount != AppGlobal.self.MyShield)
        {
            shieldCount = AppGlobal.self.MyShield;
            GetComponent<UILabel>().text = shieldCount.ToString();
        }
    }

    #endregion
}
