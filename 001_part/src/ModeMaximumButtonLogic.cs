/*
 * Handles the button that chooses game mode 1. Start gives it the selected look when mode 1 is
 * already current. OnClick first blanks the other description labels. It then allows the switch
 * only if some car qualifies; otherwise it reveals the alert label and keeps the old mode. On
 * success it toggles the hide and show lists and stores mode 1 in shared AppGlobal state.
 */
using UnityEngine;

public class ModeMaximumButtonLogic : MonoBehaviour {

	public GameObject objectSelect;

	public GameObject objectDesc;

	public GameObject objectAlert;

	public GameObject objectShadow;


	public GameObject[] objectHideList;

	public GameObject[] objectHideDescList;

	public GameObject[] objectShowList;

	// Use this for initialization
	void Start () {
		if(AppGlobal.self.gameMode == 1){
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



		bool bDraw = true;
		// Scans car slots 0 to maxcar-1, stopping at the first grade of 1 or more, so bDraw stays
		// true only when none qualifies, e.g. grades 0,0,0.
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


		AppGlobal.self.gameMode = 1;
	}
}
