/*
 * On click, the button disables itself so it fires once, then opens the fixed store page URL.
 */
using UnityEngine;

public class TitleUpdateButtonLogic : MonoBehaviour {
    void OnClick() {
        GetComponent<UIButton>().isEnabled = false;
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.semsgames.mandalgo");
    }
}
