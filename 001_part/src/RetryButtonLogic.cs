using UnityEngine;

// GameOver 시퀀스에서 Restart Button을 눌렀을 때 해당 로직이 동작
public class RetryButtonLogic : MonoBehaviour
{
    public GameObject   buttonPlay;
    public GameObject   gameOverWindow;
        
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
        // Always loads build index 0; the serialized fields are not used here.
        UnityEngine.Application.LoadLevel(0);
    }
}
