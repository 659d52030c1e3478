/*
 * On click, leaves the multiplayer room, resets sounds and plays a car-ready cue. It then disables
 * the button so it cannot fire twice and fades to the scene_chago scene with 1.5-second
 * transitions.
 */
using UnityEngine;

public class DalligoBattleGiveupButtonLogic : MonoBehaviour {

	void OnClick ()
    {
        GoogleMultiManager.self.LeaveRoom();

        SoundLogic.self.ResetAll();
        SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOMANDLGO, (int)SoundLogic.AUDIOMANDLGO.CARREADY);

        gameObject.GetComponent<UIButton>().isEnabled = false;
        TransitionManager.Instance.enableTip = false;
        TransitionManager.Instance.enableLoadingText = true;
        TransitionManager.Instance.FadInTime = 1.5f;
        TransitionManager.Instance.FadOutTime = 1.5f;

        TransitionManager.Instance.LoadScene("scene_chago", true);
	}
}
