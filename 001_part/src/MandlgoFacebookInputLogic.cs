using UnityEngine;

public class MandlgoFacebookInputLogic : MonoBehaviour {

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnEnable()
    {
        // Clears any earlier text each time the input is shown.
        gameObject.GetComponent<UIInput>().value = string.Empty;
    }
}
