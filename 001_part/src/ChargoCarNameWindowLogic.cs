using UnityEngine;

/// <summary>
/// Shows only the name object for the car being viewed; myCarTempID must be a valid index into
/// objectCarLName.
/// </summary>
public class ChargoCarNameWindowLogic : MonoBehaviour {
	public GameObject[]	objectCarLName;
	private int carIndex;
	
	// Use this for initialization
	void Start () {
		carIndex = AppGlobal.self.myCarTempID;
		objectCarLName[carIndex].SetActive( true );
	}
	
	// Update is called once per frame
	void Update () {
		if( carIndex != AppGlobal.self.myCarTempID ){
			// The old name is hidden before the index changes, otherwise it would stay visible.
			objectCarLName[carIndex].SetActive( false );
			carIndex = AppGlobal.self.myCarTempID;
			objectCarLName[carIndex].SetActive( true );
		}
	}
}
