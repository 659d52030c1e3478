/*
 * Opens the mode scene at once, with tips, loading text and both fades switched off before the
 * load.
 */
using UnityEngine;

public class ModeSelectButtonLogic : MonoBehaviour {

	public GameObject objectModeWindow;

	void OnClick(){

		TransitionManager.Instance.enableTip = false;
		TransitionManager.Instance.enableLoadingText = false;
		TransitionManager.Instance.FadInTime = 0f;
		TransitionManager.Instance.FadOutTime = 0f;
		TransitionManager.Instance.LoadScene("scene_mode", false);
	}
}
