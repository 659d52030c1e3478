using UnityEngine;

/// <summary>
/// Music volume slider, disabled so the toggle alone controls sound.
/// </summary>
public class ChagoOptionSoundBGM_Slider : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectSlider;

    #endregion

    #region <Unity System Function>    

    void Start()
    {
        objectSlider.GetComponent<UISlider>().value = AppGlobal.self.SoundBGM;

        // 사운드의 온오프는 Toggle 버튼을 통해서만 할 수 있게 돼어 있으므로 슬라이더를 비활성화 처리.
        objectSlider.GetComponent<UISlider>().enabled = false;
    }
 
    #endregion

    /// <summary>
    /// Writes any slider value straight through as music volume.
    /// </summary>
    public void OnValueChange()
    {
        AppGlobal.self.SoundBGM = objectSlider.GetComponent<UISlider>().value;

        SoundLogic.self.SetVolumeBGM(AppGlobal.self.SoundBGM);
    }
}
