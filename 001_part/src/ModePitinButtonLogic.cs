/*
 * Handles the button for game mode 0, which has no entry condition. Every click marks this button
 * selected, toggles the listed objects, blanks the other description labels and stores mode 0 in
 * AppGlobal. Start restores the selected look when mode 0 is already current on scene load.
 */
using UnityEngine;

public class ModePitinButtonLogic : MonoBehaviour {

	public GameObject objectSelect;
	
	public GameObject objectDesc;

	public GameObject objectShadow;

	public GameObject[] objectHideList;
	
	public GameObject[] objectHideDescList;
	
	public GameObject[] objectShowList;

	// Use this for initialization
	void Start () {
		if(AppGlobal.self.gameMode == 0){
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
		objectSelect.SetActive(true);
		objectShadow.SetActive(false);
		objectDesc.GetComponent<UILabel>().alpha = 1;
	
		for(int i =0; i< objectHideList.Length; i++){
			objectHideList[i].SetActive(false);
		}
		
		for(int i =0; i< objectShowList.Length; i++){
			objectShowList[i].SetActive(true);
		}
		
		for(int i =0; i< objectHideDescList.Length; i++){
			objectHideDescList[i].GetComponent<UILabel>().alpha = 0;
		}
		AppGlobal.self.gameMode = 0;
	}

}
