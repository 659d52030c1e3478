/*
 * Opens the invitation box on click, then removes its tween and spring components after scaling.
 */
using UnityEngine;

public class GoogleMultiInviteFriends : MonoBehaviour {

	
	void OnClick() {

			SA_Singleton<GooglePlayRTM>.instance.OpenInvitationBoxUI(1, 1);
		
		
	}
	
	public void OnFinishedScale() {
		Destroy(GetComponent<TweenScale>());
		Destroy(GetComponent<SpringPosition>());
	}
}
