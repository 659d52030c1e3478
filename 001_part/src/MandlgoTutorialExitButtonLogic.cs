/*
 * Closes the tutorial window, and registers it as the active popup whenever this button appears.
 */
using UnityEngine;

public class MandlgoTutorialExitButtonLogic : MonoBehaviour {

    public GameObject tutorialWindow;

    void OnEnable()
    {
        Workbench.self.SetPopup(tutorialWindow);
    }

    void OnClick()
    {
        tutorialWindow.SetActive(false);
    }
}
