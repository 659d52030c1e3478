/*
 * Saves the chosen game mode under the GameMode preference, then configures the shared transition
 * manager and loads the scene for that mode.
 */
using UnityEngine;

public class ModeSelectOkButtonLogic : MonoBehaviour {

	void OnClick(){
		PlayerPrefs.SetInt("GameMode", AppGlobal.self.gameMode );
		// Modes 0 and 2 both load scene_chago instantly. Mode 1 loads scene_dalligo_maximum with
		// 1.5 second fades and loading text. Any other value is saved but loads nothing.
		switch (AppGlobal.self.gameMode)
		{
			case 0:
				TransitionManager.Instance.enableTip = false;
				TransitionManager.Instance.enableLoadingText = false;
				TransitionManager.Instance.FadInTime = 0f;
				TransitionManager.Instance.FadOutTime = 0f;
				TransitionManager.Instance.LoadScene("scene_chago", false);
				break;
			case 1:
				TransitionManager.Instance.enableTip = false;
				TransitionManager.Instance.enableLoadingText = true;
				TransitionManager.Instance.FadInTime = 1.5f;
				TransitionManager.Instance.FadOutTime = 1.5f;
				TransitionManager.Instance.LoadScene("scene_dalligo_maximum", true);
				break;
			case 2:
				TransitionManager.Instance.enableTip = false;
				TransitionManager.Instance.enableLoadingText = false;
				TransitionManager.Instance.FadInTime = 0f;
				TransitionManager.Instance.FadOutTime = 0f;
				TransitionManager.Instance.LoadScene("scene_chago", false);
				break;
				
		}
	}
}
