using UnityEngine;

public class ChagoExitCancel : MonoBehaviour {
	public GameObject objectExitPanel;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnClick () {
		objectExitPanel.SetActive( false );
	}
}
