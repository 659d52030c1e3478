/*
 * Shows the global vibration flag, on only when it equals 1, in a toggle, and writes back 1 or 0
 * whenever the toggle changes.
 */
using UnityEngine;

public class ChagoOptionVibration : MonoBehaviour
{
    #region <Inspector Variable>

    public GameObject objectToogle;

    #endregion

    #region <System Variable>

    /// <summary>
    /// Guards OnValueChange until Start has set the toggle, so the change events from initialising
    /// it do not rewrite the stored flag.
    /// </summary>
    private bool init;

    #endregion

    #region <Unity System Function>

    void Start()
    {
        UIToggle uiToogle = objectToogle.GetComponent<UIToggle>();
        bool isOn = AppGlobal.self.VibrateActive == 1 ? true : false;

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
            AppGlobal.self.VibrateActive = 1;
        }
        else
        {
            AppGlobal.self.VibrateActive = 0;
        }
    }
}
