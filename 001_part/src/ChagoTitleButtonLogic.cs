/*
 * This is the Chago tab of three ranking tabs. On click it closes both ranking windows, returns to
 * its saved position in white, and tells the Facebook and Google tabs to lower themselves and turn
 * grey.
 */
using UnityEngine;

public class ChagoTitleButtonLogic : MonoBehaviour {
	public GameObject	objectFacebookWindow;
	public GameObject	objectGoogleWindow;
	public GameObject	objectFacebookButton;
	public GameObject	objectGoogleButton;

	private Vector3		originalPos;
	
	// Use this for initialization
	void Start () {
		originalPos = transform.localPosition;
	}
	
	void OnClick () {
		objectFacebookWindow.SetActive( false );
		objectGoogleWindow.SetActive( false );
		transform.localPosition = new Vector3( originalPos.x, originalPos.y, originalPos.z );
		objectFacebookButton.GetComponent<FacebookRankButtonLogic>().ActiveButton();
		objectGoogleButton.GetComponent<GoogleRankButtonLogic>().ActiveButton();
        TweenColor.Begin(GetComponent<UIButton>().tweenTarget, 0.15f, Color.white);
	}
	
	/// <summary>
	/// The other two tabs call this when they are picked; it greys this tab out and drops it 15
	/// units below the position saved in Start.
	/// </summary>
	public void ActiveButton(){
        TweenColor.Begin(GetComponent<UIButton>().tweenTarget, 0.15f, Color.gray);
        transform.localPosition = new Vector3(originalPos.x, originalPos.y - 15, originalPos.z);
	}
}
