/*
 * Drives the title loading bar. Callers pass a progress value from 0 to 1, which sets the slider
 * and a whole-number percent label, plus an optional status text.
 */
using UnityEngine;

public class TitleStatusLogic : MonoBehaviour {
	public UILabel		labelStatusBar;
	public UILabel		labelSliderStatus;
	public UISlider		sliderStatusBar;
    public GameObject thisGo;

    public float SliderValue { get { return sliderStatusBar.value;  } }
    /// <summary>
    /// Uses activeInHierarchy, so this is false while a parent is inactive even if thisGo itself is
    /// active.
    /// </summary>
    public bool IsActiveWindow { get { return thisGo.activeInHierarchy; } }

	void Awake() {
		sliderStatusBar.value = 0.0f;
	}

    public void SetActiveWindow(bool isActive) {
        thisGo.SetActive(isActive);
    }

	public void SetStatusUI(float sliderValue, string strStatus) {
		// The cast truncates, so 0.999 shows 99% and only 1.0 shows 100%.
		labelSliderStatus.text = string.Format("{0}%", (int)(sliderValue * 100.0f));
		sliderStatusBar.value = sliderValue;

		labelStatusBar.text = strStatus;
	}

	public void SetStatusSldier(float sliderValue) {
		labelSliderStatus.text = string.Format("{0}%", (int)(sliderValue * 100.0f));
		sliderStatusBar.value = sliderValue;
	}

	public void SetStatusLabel(string strStatus) {
		labelStatusBar.text = strStatus;
	}
}
