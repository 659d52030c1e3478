using UnityEngine;

/// <summary>
/// Motor stat bar, updated the same way as the battery bar but against limitMotor.
/// </summary>
public class ChagoStatMotorLogic : MonoBehaviour {
	private float curValue;
	public UISlider curBar;
	
	// Use this for initialization
	void Start () {
		curValue = AppGlobal.self.GetTempCarMotor();
		curBar.value = curValue / AppGlobal.self.limitMotor;
	}
	
	// Update is called once per frame
	void Update () {
		if( curValue != AppGlobal.self.GetTempCarMotor() ){
			curValue = AppGlobal.self.GetTempCarMotor();
			curBar.value = curValue / AppGlobal.self.limitMotor;
		}
	}
}
