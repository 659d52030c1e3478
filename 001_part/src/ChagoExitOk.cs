using UnityEngine;

/// <summary>
/// Quits the app; the button is disabled first so that a second tap cannot fire.
/// </summary>
public class ChagoExitOk : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick () {
		GetComponent<UIButton>().isEnabled = false;
		Application.Quit();
	}
}
