using UnityEngine;

/// <summary>
/// Speed stat bar, filled as current speed divided by limitSpeed.
/// </summary>
public class ChagoStatSpeedLogic : MonoBehaviour {
	private float curSpeed;
	
	public UISlider curBar;
	
	// Use this for initialization
	void Start () {
		curSpeed = AppGlobal.self.GetTempCarSpeed();
		curBar.value = curSpeed / AppGlobal.self.limitSpeed;
	}
	
	// Update is called once per frame
	void Update () {
		if( curSpeed != AppGlobal.self.GetTempCarSpeed() ){
			curSpeed = AppGlobal.self.GetTempCarSpeed();
			curBar.value = curSpeed / AppGlobal.self.limitSpeed;
		}
	}
}
