/*
 * Shows a slot's car icon, using the selected model while this slot matches myCarTempID and model
 * 0 otherwise.
 */
using UnityEngine;

public class ChagoCollectionCarLogic : MonoBehaviour {
	public int slotIndex;
	private int model;

	// Use this for initialization
	void Start () {
		SetCarIcon();
	}
	
	// Update is called once per frame
	void Update () {
		if( slotIndex == AppGlobal.self.myCarTempID ){
			if( model != AppGlobal.self.SelectModel ){
				SetCarIcon( AppGlobal.self.SelectModel );
			}
		}else{
			if( model != 0 ){
				SetCarIcon();
			}
		}
	}
	
	void SetCarIcon( int model = 0 ){
		this.model = model;
		// The sprite name is chago_car followed by the slot and then the model, so slot 2 with
		// model 1 gives chago_car21.
		GetComponent<UISprite>().spriteName = "chago_car" + slotIndex.ToString() + this.model.ToString();
	}
}
