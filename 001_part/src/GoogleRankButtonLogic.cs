/*
 * This is the Google tab of three ranking tabs; it starts lowered 15 units and grey. On click it
 * closes the Facebook window, lowers the Facebook and Chago tabs, opens the Google window and
 * raises itself in white.
 */
using UnityEngine;

public class GoogleRankButtonLogic : MonoBehaviour {
	public GameObject	objectGoogleWindow;
	public GameObject	objectChagoButton;
	public GameObject	objectFacebookWindow;
	public GameObject	objectFacebookButton;

	private Vector3		originalPos;
	
	// Use this for initialization
	void Start () {
		originalPos = transform.localPosition;
		transform.localPosition = new Vector3(originalPos.x, originalPos.y - 15, originalPos.z);
        TweenColor.Begin(GetComponent<UIButton>().tweenTarget, 0.15f, Color.gray);
	}
	
	void OnClick () {
		objectFacebookWindow.SetActive( false );
		objectFacebookButton.GetComponent<FacebookRankButtonLogic>().ActiveButton();
		objectGoogleWindow.SetActive( true );
        transform.localPosition = new Vector3(originalPos.x, originalPos.y, originalPos.z);
		objectChagoButton.GetComponent<ChagoTitleButtonLogic>().ActiveButton();
        TweenColor.Begin(GetComponent<UIButton>().tweenTarget, 0.15f, Color.white);
	}
	
	/// <summary>
	/// Called by the Facebook and Chago tabs' click handlers to return this tab to its lowered,
	/// grey state.
	/// </summary>
	public void ActiveButton(){
        TweenColor.Begin(GetComponent<UIButton>().tweenTarget, 0.15f, Color.gray);
        transform.localPosition = new Vector3(originalPos.x, originalPos.y - 15, originalPos.z);
	}
}
