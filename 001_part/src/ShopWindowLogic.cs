/*
 * Controls shop-level popups: opens the figure order sheet with a forward scale tween and shows a
 * success notice for one second through a coroutine. When the shop is disabled it hides whichever
 * content panel is active.
 */
using UnityEngine;
using System.Collections;

public class ShopWindowLogic : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectFigureOrderSheet;
    public GameObject objectNotify;
    public GameObject objectCashContent;
    public GameObject objectCoinContent;
    #endregion

    #region <Unity System Function>

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Each panel reference is checked before use, so an unassigned or destroyed panel is skipped.
    /// </summary>
    void OnDisable()
    {
        // 캐쉬나 코인탭이 활성화임녀 끄고 나감.
        if (objectCashContent && objectCashContent.activeSelf)
        {
            objectCashContent.SetActive(false);
        }

        if (objectCoinContent && objectCoinContent.activeSelf)
        {
            objectCoinContent.SetActive(false);
        }
    }

    #endregion

    public void SetOrderSheetActive()
    {
        // 오더 창을 보이게 한다.
        objectFigureOrderSheet.SetActive(true);

        // Together with the reverse tween played by the sheet's OK button, this opens and closes
        // the sheet.
        objectFigureOrderSheet.GetComponent<TweenScale>().PlayForward();
    }

    public void SetNotifySuccessfullyOrder()
    {
        StartCoroutine("TaskNotifySuccessfullyOrder");
    }

    IEnumerator TaskNotifySuccessfullyOrder()
    {
        objectNotify.SetActive(true);

        yield return new WaitForSeconds(1.0f);

        objectNotify.SetActive(false);
    }
}
