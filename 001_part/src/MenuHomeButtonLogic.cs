/*
 * A home button. In scene_mandlgo, while assembly is not finished, a click toggles a pause with an
 * alert window instead of leaving. Otherwise it resets sounds and plays the car-ready sound. It
 * disables itself, and the retry button in the dalligo scenes. Then it loads scene_mode from
 * scene_dalligo_maximum, or scene_chago from any other scene.
 */
using UnityEngine;


public class MenuHomeButtonLogic : MonoBehaviour
{
    public GameObject alertWindow;
    
    public GameObject objectRetry;

    private void OnClick()
    {
        // 정비장유저가 조립을 완료 하지 못한 경우 - 게임을 강제로 멈춤, 재정비에 대한 알림창이 뜸
        if(Application.loadedLevelName.Equals("scene_mandlgo") && Workbench.self.model.completedAssemble == false)
        {
            // The toggle depends only on timeScale: exactly 1 pauses, and any other value resumes
            // to 1 and hides the alert.
            if (Time.timeScale == 1f)
            {
                Time.timeScale = 0f;
                alertWindow.SetActive(true);
            }
            else
            {
                Time.timeScale = 1f;
                alertWindow.SetActive(false);
            }

            SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.TAP);

            return;
        }

        SoundLogic.self.ResetAll();
        SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOMANDLGO, (int)SoundLogic.AUDIOMANDLGO.CARREADY);
        // Left from the pause menu, the next scene runs unpaused.
        Time.timeScale = 1f;

        // Disabling the buttons keeps a second click from starting another scene load during the
        // 1.5-second fades.
        GetComponent<UIButton>().isEnabled = false;

        if (Application.loadedLevelName.Equals("scene_dalligo") || Application.loadedLevelName.Equals("scene_dalligo_maximum"))
        {
            if (objectRetry)
            {
                objectRetry.GetComponent<UIButton>().isEnabled = false;
            }
        }

        TransitionManager.Instance.enableTip = false;
        TransitionManager.Instance.enableLoadingText = true;

        TransitionManager.Instance.FadInTime = 1.5f;
        TransitionManager.Instance.FadOutTime = 1.5f;

        if (Application.loadedLevelName.Equals("scene_dalligo_maximum"))
        {
            TransitionManager.Instance.LoadScene("scene_mode", true);
        }
        else
        {
            TransitionManager.Instance.LoadScene("scene_chago", true);
        }
    }
}
