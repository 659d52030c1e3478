using UnityEngine;

public class MandlgoResumeButtonLogic : MonoBehaviour
{
    public GameObject alertWindow;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick()
    {
        // Undoes the pause by restoring normal time scale.
        Time.timeScale = 1.0f;
        alertWindow.SetActive(false);
    }
}
