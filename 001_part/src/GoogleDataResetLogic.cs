/*
 * A click wipes all PlayerPrefs and asks GoogleManager to delete its saved state.
 */
using UnityEngine;

public class GoogleDataResetLogic : MonoBehaviour {
	
	void OnClick () {
		PlayerPrefs.DeleteAll();
		GoogleManager.self.DeleteState();
	}
}
