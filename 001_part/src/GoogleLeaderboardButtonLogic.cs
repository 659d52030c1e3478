/*
 * Disables this button at Start unless Google Play is connected; a click opens the leaderboard.
 */
using UnityEngine;

public class GoogleLeaderboardButtonLogic : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		if(GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
		{
			GetComponent<UIButton>().isEnabled = false;
		}
	}
	
	void OnClick () 
	{
		GoogleManager.self.ShowLeaderboard();
	}
}
