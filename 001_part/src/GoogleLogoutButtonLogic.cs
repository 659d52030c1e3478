/*
 * Shows LOGOUT while Google Play is connected and LOGIN while it is disconnected. A click logs out
 * or in to match.
 */
using UnityEngine;

public class GoogleLogoutButtonLogic : MonoBehaviour {
	public GameObject objectLabel;
	// Use this for initialization
	void Start () 
	{
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			objectLabel.GetComponent<UILabel>().text = "LOGOUT";
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Any other connection state, such as connecting, leaves the label as it was.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			objectLabel.GetComponent<UILabel>().text = "LOGOUT";
		}
		else if(GooglePlayConnection.state == GPConnectionState.STATE_DISCONNECTED)
		{
			objectLabel.GetComponent<UILabel>().text = "LOGIN";
		}
	}
	
	void OnClick () 
	{
		// A click in any other state does nothing.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			GoogleManager.self.Logout();
		}
		else if(GooglePlayConnection.state == GPConnectionState.STATE_DISCONNECTED)
		{
			GoogleManager.self.Login();
		}
	}
}
