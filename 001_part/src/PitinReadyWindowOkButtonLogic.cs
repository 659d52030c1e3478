/*
 * Disables itself, starts the run manually, then hides its parent window.
 */
using UnityEngine;

public class PitinReadyWindowOkButtonLogic : MonoBehaviour 
{
	void OnClick () 
	{
		GetComponent<UIButton>().isEnabled = false;
		RunMainLogic.self.StartByManual();	
		
		transform.parent.gameObject.SetActive(false);
	}
}
