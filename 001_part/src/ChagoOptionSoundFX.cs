/*
 * Keeps a toggle in step with the global effects volume and, on each change after start, stores
 * 1.0 or 0.0 and applies it through SoundLogic.
 */
using UnityEngine;

public class ChagoOptionSoundFX : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectToogle;

    #endregion

    #region <System Variable>

    /// <summary>
    /// Set at the end of Start so change events fired while the toggle is being initialised do not
    /// overwrite the stored volume.
    /// </summary>
    private bool init;

    #endregion

    #region <Unity System Function> 

    void Start()
    {
        UIToggle uiToogle = objectToogle.GetComponent<UIToggle>();
        // Only exactly 1.0 counts as on; a stored 0.5 shows the toggle as off.
        bool isOn = AppGlobal.self.SoundFX == 1.0f ? true : false;

        objectToogle.GetComponent<UIToggle>().value = isOn;
        uiToogle.startsActive = isOn;

        init = true;
    }
 
    #endregion

    public void OnValueChange()
    {
        // 초기화가 되지 않으면 리턴.
        if (init == false)
        {
            return;
        }

        if (objectToogle.GetComponent<UIToggle>().value)
        {
            AppGlobal.self.SoundFX = 1.0f;

            SoundLogic.self.SetVolumeFX(AppGlobal.self.SoundFX);
        }
        else
        {
            AppGlobal.self.SoundFX = 0.0f;

            SoundLogic.self.SetVolumeFX(AppGlobal.self.SoundFX);
        }
    }
}
