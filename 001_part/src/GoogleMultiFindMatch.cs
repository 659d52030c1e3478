/*
 * On click, marks the shared room as auto-matching and starts a match search; once the scale tween
 * finishes, it strips the animation components.
 */
using UnityEngine;


public class GoogleMultiFindMatch : MonoBehaviour {
	
	
	public GameObject objectWaiting;
	
	void OnClick() {

			SA_Singleton<GooglePlayRTM>.instance.currentRoom.status = GP_RTM_RoomStatus.ROOM_STATUS_AUTO_MATCHING;
			SA_Singleton<GooglePlayRTM>.instance.FindMatch(1, 1);
		
	}
	
	
	public void OnFinishedScale() {
		transform.localPosition = transform.localPosition;
		transform.localScale = transform.localScale;
		// Destroying both components stops any further tweening and spring motion on this object.
		Destroy(GetComponent<TweenScale>());
		Destroy(GetComponent<SpringPosition>());
	}
}
