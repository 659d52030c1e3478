using UnityEngine;

public class TitleGoogleLoginButtonLogic : MonoBehaviour
{
    void OnClick()
    {
        GoogleManager.self.Login();
        GameObject obj = GameObject.Find("main");
        if (obj)
        {
            gameObject.SetActive(false);
            obj.GetComponent<Title>().objectWating.SetActive(true);
        }
    }
}
