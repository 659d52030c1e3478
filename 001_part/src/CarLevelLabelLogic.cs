/*
 * Shows the selected car's level on an NGUI label, or "MAX" in a smaller font when
 * CanUpgradeCarByLevel returns true. Start fills the label once, and Update fills it again only
 * when myCarTempID differs from the cached carIndex.
 */
using UnityEngine;

public class CarLevelLabelLogic : MonoBehaviour {

    /// <summary>
    /// Car ID the label was last filled for.
    /// </summary>
    private int carIndex = 0;

    // Use this for initialization
    void Start() {
        carIndex = AppGlobal.self.myCarTempID;
        if (AppGlobal.self.CanUpgradeCarByLevel() == true) {
            GetComponent<UILabel>().fontSize = 42;
            GetComponent<UILabel>().text = "MAX";
        } else {
            GetComponent<UILabel>().fontSize = 62;
            GetComponent<UILabel>().text = string.Format("{0}", AppGlobal.self.GetCarLevel());
        }
    }

    // Update is called once per frame
    void Update() {
        if (carIndex != AppGlobal.self.myCarTempID) {
            carIndex = AppGlobal.self.myCarTempID;
            if (AppGlobal.self.CanUpgradeCarByLevel() == true) {
                GetComponent<UILabel>().fontSize = 42;
                GetComponent<UILabel>().text = "MAX";
            } else {
                GetComponent<UILabel>().fontSize = 62;
                // Only this refresh path checks purchase: a car that is not purchased shows level
                // 1 instead of GetCarLevel.
                if (AppGlobal.self.IsPurchasedCar(carIndex) == true) {
                    GetComponent<UILabel>().text = string.Format("{0}",
                            AppGlobal.self.GetCarLevel());
                } else {
                    GetComponent<UILabel>().text = "1";
                }
            }
        }
    }
}
