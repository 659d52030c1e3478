/*
 * Fills a slider with the selected car's experience toward its next level, or fills it completely
 * when CanUpgradeCarByLevel is true. Because carIndex starts at -1, the first Update always
 * recomputes the value after Start, and after that only a change of myCarTempID does.
 */
using UnityEngine;

public class ChagoCarExpLogic : MonoBehaviour {

    private int exp;
    private int level;
    private int carIndex = -1;

	// Use this for initialization
	void Start () {
        exp = AppGlobal.self.GetCarExp();
        level = AppGlobal.self.GetCarLevel();
        if (AppGlobal.self.CanUpgradeCarByLevel() == true) {
            GetComponent<UISlider>().value = 1;
        } else {
            // The float cast keeps the ratio from truncating: exp 30 toward a requirement of 120
            // gives 0.25.
            GetComponent<UISlider>().value = (float)exp / AppGlobal.self.GetExpByLevel(level + 1);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (carIndex != AppGlobal.self.myCarTempID) {
            carIndex = AppGlobal.self.myCarTempID;
            if (AppGlobal.self.IsUpgradedCar(carIndex) == true) {
                exp = AppGlobal.self.GetCarExp();
                level = AppGlobal.self.GetCarLevel();
                if (AppGlobal.self.CanUpgradeCarByLevel() == true) {
                    GetComponent<UISlider>().value = 1;
                } else {
                    GetComponent<UISlider>().value = (float)exp / AppGlobal.self.GetExpByLevel(level + 1);
                }
            } else {
                // Cars that are not upgraded show an empty bar.
                exp = 0;
                level = 1;
                gameObject.GetComponent<UISlider>().value = 0;
            }
        }
	}
}
