using UnityEngine;

public class MandlgoResultClose : MonoBehaviour 
{
    public GameObject resultWindow;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        // Closes the window by playing its open animation backwards.
        resultWindow.GetComponent<DallatraUIButtonPlayAnimation>().PlayReverse(0);
    }
}
