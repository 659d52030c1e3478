/*
 * Handles the OK click on the controller prompt. It moves the shield and klaxon windows to a
 * height that depends on the controller type, disables its own button, starts the run manually and
 * then hides the prompt window.
 */
using UnityEngine;

public class AskControllerOkButtonLogic : MonoBehaviour {
  public GameObject parentWindow;
  public GameObject objectPintinReadyWindow;

  void OnClick() {
    if (AppGlobal.self.MyShield <= 0) {
    }
    else {
      // The shield window is looked up only when the player has shields left. GameObject.Find
      // returns null for a missing or inactive object, so the bool check skips the move in that
      // case.
      GameObject objectShieldWindow = GameObject.Find ("ShieldWindow");
      if (objectShieldWindow) {
	// Controller type 0 puts the window at local y 260, and any other type puts it at 490. The x
	// and z coordinates are kept.
	if (AppGlobal.self.controllerType == 0) {
	  objectShieldWindow.transform.localPosition = new Vector3 (objectShieldWindow.transform.localPosition.x, 260, objectShieldWindow.transform.localPosition.z);
	}
	else {
	  objectShieldWindow.transform.localPosition = new Vector3 (objectShieldWindow.transform.localPosition.x, 490, objectShieldWindow.transform.localPosition.z);
	}
      }
    }
    if (AppGlobal.self.controllerType == 0) {
      GameObject objectKlaxonWindow = GameObject.Find ("KlaxonWindow");
      if (objectKlaxonWindow) {
	objectKlaxonWindow.transform.localPosition = new Vector3 (objectKlaxonWindow.transform.localPosition.x, 260, objectKlaxonWindow.transform.localPosition.z);
      }
    }
    else {
      GameObject objectKlaxonWindow = GameObject.Find("KlaxonWindow");
      if (objectKlaxonWindow) {
	objectKlaxonWindow.transform.localPosition = new Vector3 (objectKlaxonWindow.transform.localPosition.x, 490, objectKlaxonWindow.transform.localPosition.z);
      }
    }
    // The button is disabled before the run starts, so a repeated click cannot reach StartByManual
    // a second time.
    GetComponent<UIButton>().isEnabled = false;

    RunMainLogic.self.StartByManual();
    parentWindow.SetActive(false);
  }
}
