/*
 * Makes one button a login/logout toggle for the FacebookManager singleton. Each frame the label
 * reads LOGOUT once user info is loaded, and LOGIN otherwise. A click logs in when not authorized,
 * else logs out. With no manager, clicks do nothing.
 */
using UnityEngine;

public class FacebookLogoutButtonLogic : MonoBehaviour
{
    public GameObject   objectLabel;
        
	// Use this for initialization
	void Start ()
    {
	}

    // Update is called once per frame
    void Update()
    {
        if (FacebookManager.self == null || !FacebookManager.self.IsUserInfoLoaded)
        {
            objectLabel.GetComponent<UILabel>().text = "LOGIN";
        }
        else
        {
            objectLabel.GetComponent<UILabel>().text = "LOGOUT";
        }
    }

    void OnClick()
    {
        if (FacebookManager.self && !FacebookManager.self.IsAuthorized)
        {
            FacebookManager.self.LogIn();
            return;
        }
        else if (FacebookManager.self)
        {
            FacebookManager.self.LogOut();
        }
    }
}
