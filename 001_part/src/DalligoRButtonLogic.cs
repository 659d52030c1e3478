/*
 * Right lane button, hidden while PlayerPrefs PlayControllerType is 0 or unset. A press asks
 * RunCarLogic to change lane by +1, or by -1 while confuseControl is on.
 */
using UnityEngine;

public class DalligoRButtonLogic : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int controllerType = PlayerPrefs.GetInt("PlayControllerType" , 0);
	
		if(controllerType == 0)
		{
			gameObject.SetActive(false);
		}
	}
	
	void OnPress (bool bPress) 
	{
		if(bPress)
		{
			if(RunMainLogic.self.confuseControl)
			{
				RunCarLogic.self.ChangeTrack(-1 , false);			
			}else{
				RunCarLogic.self.ChangeTrack(1 , false);
			}
			
			
		}
	}
}
