/*
 * Handles the button for game mode 2. It runs two checks in order: a connected Google Play
 * session, then at least one car with grade 1 or higher. Each failed check reveals its own alert
 * label and leaves the stored mode unchanged. Passing both selects this button, toggles the listed
 * objects and stores mode 2 in AppGlobal.
 */
using UnityEngine;

public class ModePvpButtonLogic : MonoBehaviour {

	public GameObject objectSelect;

	public GameObject objectDesc;
	
	public GameObject objectAlert;

	public GameObject objectShadow;

	public GameObject objectGoogleAlert;

	public GameObject[] objectHideList;
	
	public GameObject[] objectHideDescList;
	
	public GameObject[] objectShowList;
	
	// Use this for initialization
	void Start () {
		if(AppGlobal.self.gameMode == 2){
			if(!objectSelect.activeSelf){
				objectSelect.SetActive(true);
			}
			if(objectShadow.activeSelf){
				objectShadow.SetActive(false);
			}
			objectDesc.GetComponent<UILabel>().alpha = 1;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick(){
		for(int i =0; i< objectHideDescList.Length; i++){
			objectHideDescList[i].GetComponent<UILabel>().alpha = 0;
		}
	
		// This runs before the car scan, so a disconnected player sees only this alert even when
		// no car qualifies.
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
		{
			objectGoogleAlert.GetComponent<UILabel>().alpha = 1f;
			return;
		}

		bool bDraw = true;
		for(int i =0; i< AppGlobal.self.maxcar; i++){
			int carGrade =  AppGlobal.self.GetCarGrade(i);
			if( carGrade >= 1){
				bDraw = false;
				break;
			}
		}
		
		if(bDraw){ 
			for(int i =0; i< objectHideDescList.Length; i++){
				objectHideDescList[i].GetComponent<UILabel>().alpha = 0;
			}
			objectAlert.GetComponent<UILabel>().alpha = 1f;
			return;
		}
		
		objectSelect.SetActive(true);
		objectShadow.SetActive(false);
		objectDesc.GetComponent<UILabel>().alpha = 1;
		
		for(int i =0; i< objectHideList.Length; i++){
			objectHideList[i].SetActive(false);
		}
		
		for(int i =0; i< objectShowList.Length; i++){
			objectShowList[i].SetActive(true);
		}
		
		
		AppGlobal.self.gameMode = 2;
	}

}
