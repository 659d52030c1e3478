/*
 * Restarts the current scene. A click disables both buttons, waits 0.7 seconds, then reloads the
 * loaded level with 1.5-second fades, no tip, no loading text and no splash wait.
 */
using UnityEngine;
using System.Collections;

public class ResultRetryButtonLogic : MonoBehaviour
{
    public GameObject   objectExit;        // 강제 종료하는 버튼 - 리시작하기 누른 후 끼어드는 버그 방지

	void OnClick()
    {
        // Disabling the exit button too stops it from cutting in during the delay and fade.
        objectExit.GetComponent<UIButton>().isEnabled = false;
        GetComponent<UIButton>().isEnabled = false;

        StartCoroutine("TaskTransitionDelay");
    }

    IEnumerator TaskTransitionDelay()
    {
        yield return new WaitForSeconds(0.7f);

        TransitionManager.Instance.enableTip = false;
        TransitionManager.Instance.enableLoadingText = false;
        TransitionManager.Instance.FadInTime = 1.5f;
        TransitionManager.Instance.FadOutTime = 1.5f;
        TransitionManager.Instance.SplashScreenWaitingTime = 0f;
        TransitionManager.Instance.LoadScene(Application.loadedLevelName, false);
    }
}
