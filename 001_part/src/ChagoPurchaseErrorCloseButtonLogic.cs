/*
 * On click, finds the object named PurchasePanel by name and closes it.
 */
using UnityEngine;

public class ChagoPurchaseErrorCloseButtonLogic : MonoBehaviour {
	void OnClick(){
		GameObject objectPanel = GameObject.Find( "PurchasePanel" );
		objectPanel.SetActive( false );
	}
}
