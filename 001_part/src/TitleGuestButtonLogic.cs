/*
 * Runs the guest login from the title screen. A click locks both login buttons and flags a guest
 * login. It then loads scene_mode through the transition manager and fades the panel out.
 */
using System.Collections;
using UnityEngine;

public class TitleGuestButtonLogic : MonoBehaviour {
    public UIPanel pannel;
    public GameObject objectFacebookButton;
    public GameObject objectWaiting;

    /// <summary>
    /// The button starts disabled, and nothing in this class turns it back on.
    /// </summary>
    void Start() {
        GetComponent<UIButton>().isEnabled = false;
    }

    void Update() {

    }

    IEnumerator TaskPannelAlphaDec() {
        // Each frame moves alpha 2 × deltaTime of the way to zero. Starting from 1.0, it drops
        // under 0.01 in about 2.3 seconds, and the loop stops just above zero.
        while(pannel.alpha > 0.01f) {
            pannel.alpha = Mathf.Lerp(pannel.alpha, 0.0f, Time.deltaTime * 2.0f);
            yield return 0;
        }
    }

    void OnClick() {
        objectWaiting.SetActive(true);
        // Disabling both buttons first keeps a second click from starting another login.
        GetComponent<UIButton>().isEnabled = false;
        objectFacebookButton.GetComponent<UIButton>().isEnabled = false;
        FacebookManager.self.SetLoginDelegate(null);

        AppGlobal.self.guestLogin = true;

        // Transition Splash Screen
		if (TransitionManager.Instance) {
			TransitionManager.Instance.enableTip = false;
			TransitionManager.Instance.enableLoadingText = false;
			TransitionManager.Instance.FadInTime = 1.5f;
			TransitionManager.Instance.FadOutTime = 0;
			TransitionManager.Instance.SplashScreenWaitingTime = 0;
			
			TransitionManager.Instance.LoadScene("scene_mode", false);
		}

        // The coroutine is started by name, so renaming the method breaks this call with no
        // compile error. The fade runs even when no transition manager is present.
        StartCoroutine("TaskPannelAlphaDec");
    }
}
