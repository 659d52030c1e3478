/*
 * Marks button control as chosen. Start shows the button selector and its label only when the
 * PlayerPrefs value PlayControllerType is nonzero, and OnClick switches the screen from the swipe
 * option to buttons.
 */
using UnityEngine;

public class ButtonControllButonLogic : MonoBehaviour 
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
			objectSelectButton.SetActive(false);
			
			if(objectLabelButton)
				objectLabelButton.SetActive(false);
		}
		else
		{
			objectSelectButton.SetActive(true);
			
			if(objectLabelButton)
				objectLabelButton.SetActive(true);
		}
	}
	
	void OnClick()
	{		
		objectSelectButton.SetActive(true);

		if(objectLabelButton)
			objectLabelButton.SetActive(true);	

		if(objectLButton)
			objectLButton.SetActive(true);		
		
		if(objectRButton)
			objectRButton.SetActive(true);					

		objectSelectSwipe.SetActive(false);

		if(objectLabelSwipe)
			objectLabelSwipe.SetActive(false);								
		
		// Writes 1 to both the saved preference and the live setting; InputManager skips its swipe
		// lane changes while controllerType is 1.
		PlayerPrefs.SetInt("PlayControllerType", 1);
			
		AppGlobal.self.controllerType = 1;
	}
}
