/*
 * On click, marks the Google review done, hides the description, opens the store page, grants 5
 * gems and hides the button.
 */
using UnityEngine;

public class GoogleRateGameLogic : MonoBehaviour {
    public GameObject objectDescWindow;

    void    OnClick()
    {
        AppGlobal.self.GoogleReview   = 1;
        objectDescWindow.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
        AppGlobal.self.MyGem    += 5;

        gameObject.SetActive(false);
    }
}
