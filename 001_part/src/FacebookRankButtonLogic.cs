/*
 * This is the Facebook tab of three ranking tabs; it starts lowered 15 units and grey. On click it
 * closes the Google window, lowers the Google and Chago tabs, opens the Facebook window and raises
 * itself in white.
 */
using UnityEngine;

public class FacebookRankButtonLogic : MonoBehaviour {
	public GameObject	objectFacebookWindow;
	public GameObject	objectChagoButton;
	public GameObject	objectGoogleWindow;
	public GameObject	objectGoogleButton;

	private Vector3		originalPos;
	
	// Use this for initialization
	void Start () {
		originalPos = transform.localPosition;
		transform.localPosition = new Vector3(originalPos.x, originalPos.y - 15, originalPos.z);
        TweenColor.Begin(GetComponent<UIButton>().tweenTarget, 0.15f, Color.gray);
	}
	
	void OnClick () {
		objectGoogleWindow.SetActive( false );
		objectGoogleButton.GetComponent<GoogleRankButtonLogic>().ActiveButton();
		objectFacebookWindow.SetActive( true );
        transform.localPosition = new Vector3(originalPos.x, originalPos.y, originalPos.z);
		objectChagoButton.GetComponent<ChagoTitleButtonLogic>().ActiveButton();
        TweenColor.Begin(GetComponent<UIButton>().tweenTarget, 0.15f, Color.white);
	}
	
	/// <summary>
	/// Called by the Google and Chago tabs' click handlers to return this tab to its lowered, grey
	/// state.
	/// </summary>
	public void ActiveButton(){
        TweenColor.Begin(GetComponent<UIButton>().tweenTarget, 0.15f, Color.gray);
        transform.localPosition = new Vector3(originalPos.x, originalPos.y - 15, originalPos.z);
	}
}
