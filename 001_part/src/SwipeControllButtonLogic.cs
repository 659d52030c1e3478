/*
 * Marks swipe control as chosen. Start shows the swipe selector and its label only when the
 * PlayerPrefs value PlayControllerType is 0 or unset, and OnClick switches the screen from buttons
 * to swipe, hiding the left and right buttons.
 */
using UnityEngine;

public class SwipeControllButtonLogic : MonoBehaviour 
{
	public GameObject objectSelectButton;
	public GameObject objectSelectSwipe;
	public GameObject objectLabelButton;
	public GameObject objectLabelSwipe;  
	public GameObject objectLButton;
	public GameObject objectRButton;
	
	void Start ()
	{
		int nType = PlayerPrefs.GetInt("PlayControllerType", 0);
			
		if(nType == 0)
		{
			objectSelectSwipe.SetActive(true);
			
			if(objectLabelSwipe)
				objectLabelSwipe.SetActive(true);
		}
		else
		{
			objectSelectSwipe.SetActive(false);
			
			if(objectLabelSwipe)
				objectLabelSwipe.SetActive(false);
		}
	}
	
	void OnClick()
	{		
		objectSelectSwipe.SetActive(true);
		
		if(objectLabelSwipe)
			objectLabelSwipe.SetActive(true);				
		
		objectSelectButton.SetActive(false);
		
		if(objectLabelButton)
			objectLabelButton.SetActive(false);																			
		
		if(objectLButton)
			objectLButton.SetActive(false);		
		
		if(objectRButton)
			objectRButton.SetActive(false);				
		
		// Writes 0 to both the saved preference and the live setting, which lets InputManager run
		// its swipe lane changes again.
		PlayerPrefs.SetInt("PlayControllerType", 0);
			
		AppGlobal.self.controllerType = 0;
	}
}
