/*
 * Starts Google login on click; if the main Title object exists, it hides this button and shows
 * Title's waiting object.
 */
using UnityEngine;

public class TitleGoogleLoginButtonLogic : MonoBehaviour
{
    void OnClick()
    {
        GoogleManager.self.Login();
        GameObject titleObject = GameObject.Find("main");
        if (titleObject)
        {
            gameObject.SetActive(false);
            titleObject.GetComponent<Title>().objectWating.SetActive(true);
        }
    }
}
