/*
 * Binds a slider to the global effects volume: loads it at start, and on each change stores the
 * value and applies it through SoundLogic.
 */
using UnityEngine;

public class ChagoOptionSoundFX_Slider : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectSlider;

    #endregion

    #region <Unity System Function>    

    void Start()
    {
        objectSlider.GetComponent<UISlider>().value = AppGlobal.self.SoundFX;
    }
 
    #endregion

    public void OnValueChange()
    {
        AppGlobal.self.SoundFX = objectSlider.GetComponent<UISlider>().value;

        SoundLogic.self.SetVolumeFX(AppGlobal.self.SoundFX);
    }
}
