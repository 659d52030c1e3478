/*
 * On click, opens the collection view: it shows the second title label, objectMandlgoButton and
 * the collection window, then hides this button and the first title label.
 */
using UnityEngine;

public class ChagoCollectionButtonLogic : MonoBehaviour {
	public GameObject objectTitleLabel0;
	public GameObject objectTitleLabel1;
	public GameObject objectMandlgoButton;
	public GameObject objectUpgradeButton;
	public GameObject objectCollectionWindow;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnClick(){
		objectTitleLabel1.SetActive( true );
		objectMandlgoButton.SetActive( true );
		objectCollectionWindow.SetActive( true );
		gameObject.SetActive( false );
		objectTitleLabel0.SetActive( false );
	}
}
