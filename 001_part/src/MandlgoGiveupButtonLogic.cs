/*
 * Leaves the current game for the scene_chago scene, and registers its parent as the active popup
 * when shown.
 */
using UnityEngine;

public class MandlgoGiveupButtonLogic : MonoBehaviour {

    void OnEnable()
    {
        Workbench.self.SetPopup(gameObject.transform.parent.gameObject);
    }

    void OnClick()
    {
        // Time scale persists across scene loads, so it is reset to 1 before the change.
        Time.timeScale = 1.0f;
        TransitionManager.Instance.enableTip = false;
        TransitionManager.Instance.enableLoadingText = true;
        TransitionManager.Instance.FadInTime = 1.5f;
        TransitionManager.Instance.FadOutTime = 1.5f;
        TransitionManager.Instance.LoadScene("scene_chago", true);
    }
}
