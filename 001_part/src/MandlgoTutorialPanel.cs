/*
 * Opens the tutorial automatically on the first play only, remembered through a PlayerPrefs flag.
 */
using UnityEngine;

public class MandlgoTutorialPanel : MonoBehaviour {

    public GameObject objectTutorial;

	// Use this for initialization
	void Start () {
        int play = PlayerPrefs.GetInt("mandlgo play", 0);
        if (play == 0)
        {
            PlayerPrefs.SetInt("mandlgo play", 1);
            objectTutorial.SetActive(true);
        }
    }
}
