/*
 * Enables the upgrade button only when the car in myCarTempID is purchased and the selected model
 * is exactly one above that car's grade. Clicking it then opens the upgrade panel.
 */
using UnityEngine;

public class ChagoUpgradeButtonLogic : MonoBehaviour {
	public GameObject objectUpgradePanel;
	private int carIndex;
	private int grade;
	private int model;
	
	// Use this for initialization
	void Start () {
		carIndex = AppGlobal.self.myCarTempID;
		grade = AppGlobal.self.GetCarGrade( carIndex );
		model = AppGlobal.self.SelectModel;
		// Example: grade 0 with SelectModel 1 enables the button, while SelectModel 0 or 2
		// disables it.
		GetComponent<UIButton>().isEnabled = AppGlobal.self.IsPurchasedCar( carIndex ) && grade + 1 == model;
	}
	
	// Update is called once per frame
	void Update () {
		// The check reruns when the car, the model or that car's grade changes, so a finished
		// upgrade (grade becomes model) disables the button again.
		if( carIndex != AppGlobal.self.myCarTempID || model != AppGlobal.self.SelectModel || grade != AppGlobal.self.GetCarGrade( carIndex ) ){
			carIndex = AppGlobal.self.myCarTempID;
			grade = AppGlobal.self.GetCarGrade( carIndex );
			model = AppGlobal.self.SelectModel;
			
			if( AppGlobal.self.IsPurchasedCar( carIndex ) && grade + 1 == model ){
				GetComponent<UIButton>().isEnabled = true;
			}else{
				GetComponent<UIButton>().isEnabled = false;			
			}
		}
	}
	
	void OnClick () {
		if( AppGlobal.self.IsPurchasedCar( AppGlobal.self.myCarTempID ) && grade + 1 == model ){
			objectUpgradePanel.SetActive( true );	
		}else{
			GetComponent<UIButton>().isEnabled = false;
		}
	}
}
