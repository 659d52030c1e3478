using UnityEngine;

public class MandlgoFacebookShareMessageLogic : MonoBehaviour {

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        // Resets the label to the placeholder that the share button treats as empty.
        gameObject.GetComponent<UILabel>().text = "Type your message here...";
    }
}
