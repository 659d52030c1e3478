using UnityEngine;

public class PitmachineTipButtonLogic : MonoBehaviour
{
    public GameObject   objectPitmachineTipWindow;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {	
	}

    void OnClick()
    {
        // The window must be active before SetShow, or its tweens would not run.
        objectPitmachineTipWindow.SetActive(true);
        objectPitmachineTipWindow.GetComponent<PitmachineTipWindowLogic>().SetShow();
    }
}
