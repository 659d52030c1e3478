using UnityEngine;

/// <summary>
/// Forwards its click to the pause button so both share one toggle path.
/// </summary>
public class DalligoResumeButtonLogic : MonoBehaviour {
    public GameObject pauseButton;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void    OnClick()
    {
        pauseButton.SendMessage("OnClick");
    }
}
