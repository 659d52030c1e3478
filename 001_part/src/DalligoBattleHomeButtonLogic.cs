/*
 * Uses the same exit as the give-up button: it leaves the room, resets sound, plays the car-ready
 * cue and fades to scene_chago with the button disabled.
 */
using UnityEngine;

public class DalligoBattleHomeButtonLogic : MonoBehaviour {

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

    /// <summary>
    /// Hides this button once the race reaches the signal state, so leaving is only offered before
    /// then.
    /// </summary>
    void FixedUpdate()
    {
        if (RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.SIGNAL)
            this.gameObject.SetActive(false);
    }
}
