/*
 * Opens the Google ranking window when clicked.
 */
using UnityEngine;

public class GooglePlayServiceButtonLogic : MonoBehaviour {
	public GameObject objectGoogleWindow;
	

	void OnClick(){
		objectGoogleWindow.SetActive( true );
	}
}
