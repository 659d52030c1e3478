/*
 * Disables its own button before asking the manager to leave the room, blocking repeat clicks.
 */
using UnityEngine;

public class GoogleMultiLeaveRoom : MonoBehaviour {
	

	void OnClick() {
		gameObject.GetComponent<UIButton> ().isEnabled = false;
		GoogleMultiManager.self.LeaveRoom();
	}
}
