/*
 * On click, leaves the real-time room and disables the button. After 0.7 seconds it reloads the
 * current scene through a fade with no tip, no loading text and no splash wait, which gives a
 * fresh battle screen.
 */
using UnityEngine;
using System.Collections;

public class DalligoBattleResultOkButtonLogic : MonoBehaviour
{
    void OnClick()
    {
        SA_Singleton<GooglePlayRTM>.instance.LeaveRoom();

        gameObject.GetComponent<UIButton>().isEnabled = false;        
        StartCoroutine("TaskTransitionDelay");
    }

    IEnumerator TaskTransitionDelay()
    {
        yield return new WaitForSeconds(.7f);

        TransitionManager.Instance.enableTip = false;
        TransitionManager.Instance.enableLoadingText = false;
        TransitionManager.Instance.FadInTime = 1.5f;
        TransitionManager.Instance.FadOutTime = 1.5f;
        TransitionManager.Instance.SplashScreenWaitingTime = 0.0f;

        TransitionManager.Instance.LoadScene(Application.loadedLevelName, true);
    }
}
