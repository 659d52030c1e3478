/*
 * On click, marks the Facebook review done, hides the description, opens the page, grants 5 gems
 * and hides the button.
 */
using UnityEngine;

public class FacebookLikeLogic : MonoBehaviour {
    public GameObject objectDescWindow;

    void    OnClick()
    {
        AppGlobal.self.FacebookReview   = 1;
        objectDescWindow.SetActive(false);
        Application.OpenURL("https://www.facebook.com/ExampleGamePage");
        AppGlobal.self.MyGem    += 5;

        gameObject.SetActive(false);
    }
}
