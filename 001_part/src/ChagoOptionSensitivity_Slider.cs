/*
 * Binds a slider to the global swipe sensitivity, loaded once at start and written back on each
 * change.
 */
using UnityEngine;

public class ChagoOptionSensitivity_Slider : MonoBehaviour
{
    void Start()
    {
        GetComponent<UISlider>().value = AppGlobal.self.SwipeSensitivity;
    }

    public void OnValueChange()
    {
        AppGlobal.self.SwipeSensitivity = GetComponent<UISlider>().value;
    }
}
