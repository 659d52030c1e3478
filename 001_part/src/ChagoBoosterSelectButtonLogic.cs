/*
 * Selects the booster option: this button disables itself and shows its button and selection
 * marks, while the shield option is hidden and its button is enabled again, so the two options
 * swap states.
 */
using UnityEngine;

public class ChagoBoosterSelectButtonLogic : MonoBehaviour {
	public GameObject objectShield;
	public GameObject objectButton;
	public GameObject objectSelect;
		
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick () {
		GetComponent<UIButton>().isEnabled = false;
		objectButton.SetActive( true );
		objectSelect.SetActive( true );
		
		objectShield.GetComponent<ChagoShieldSelectButtonLogic>().Hide();
		objectShield.GetComponent<UIButton>().isEnabled = true;
	}
	
	public void Hide () {
		objectButton.SetActive( false );
		objectSelect.SetActive( false );
	}
	
}
