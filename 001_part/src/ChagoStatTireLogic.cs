using UnityEngine;

/// <summary>
/// Tire stat bar, filled as current tire value divided by limitTire.
/// </summary>
public class ChagoStatTireLogic : MonoBehaviour {
	private float curValue;
	
	public UISlider curBar;
	
	// Use this for initialization
	void Start () {
		curValue = AppGlobal.self.GetTempCarTire();
		curBar.value = curValue / AppGlobal.self.limitTire;
	}
	
	// Update is called once per frame
	void Update () {
		if( curValue != AppGlobal.self.GetTempCarTire() ){
			curValue = AppGlobal.self.GetTempCarTire();
			curBar.value = curValue / AppGlobal.self.limitTire;
		}
	}
}
