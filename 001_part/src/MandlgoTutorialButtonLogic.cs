using UnityEngine;

public class MandlgoTutorialButtonLogic : MonoBehaviour {

    public GameObject tutorialWindow;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        // Opens the tutorial again on request.
        tutorialWindow.SetActive(true);
    }
}
