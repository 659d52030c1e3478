using UnityEngine;

public class ChagoBoosterCountLabelLogic : MonoBehaviour {
	
	private int boosterCount;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The label text is set only when the booster count changes.
		if( boosterCount != AppGlobal.self.MySBooster ){
			boosterCount = AppGlobal.self.MySBooster;
			GetComponent<UILabel>().text = boosterCount.ToString();
		}
	}
}
