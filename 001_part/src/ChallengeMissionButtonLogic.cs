/*
 * Controls the challenge mission button. It exists only from MissionNumber 9 up and is highlighted
 * until the first click is saved to PlayerPrefs. ActiveWindow either hides the button or starts a
 * coroutine that waits for the START game state, opens the mission window 2 s later, then slides
 * the button off to the right and hides it.
 */
using UnityEngine;
using System.Collections;

public class ChallengeMissionButtonLogic : MonoBehaviour {
  public GameObject objectChallengeMissionWindow;
  public GameObject objectHighLight;

  // Use this for initialization
  void Start () {
    if (AppGlobal.self.MissionNumber < 9) {
      gameObject.SetActive(false);
    }
  }

  void OnEnable() {
    // A stored value of 0 means the button has never been clicked, so the highlight stays on.
    int first = PlayerPrefs.GetInt("ChallengeMissionFirst", 0);
    if (first == 0) {
      objectHighLight.SetActive (true);
    }
  }

  public void ActiveWindow() {
    if (AppGlobal.self.MissionNumber >= 9) {
      StartCoroutine("TaskHideChallengeMissionButton");
    }
    else {
      gameObject.SetActive(false);
    }
  }

  IEnumerator TaskHideChallengeMissionButton() {
    while (true) {
      if (RunMainLogic.self.GameState != RunMainLogic.GAMESTATE.START)
	yield return 0;
      else 
	break;
    }
    yield return new WaitForSeconds(2f);
    objectChallengeMissionWindow.SetActive(true);

    yield return new WaitForSeconds(4f);

    Vector3 pos = transform.localPosition;
    // Lerping by deltaTime*3 only approaches 1000 without reaching it, so the loop stops once x
    // passes 999.99.
    while (pos.x < 999.99f) {
      pos.x = Mathf.Lerp(pos.x, 1000, Time.deltaTime * 3);
      transform.localPosition = pos;
      yield return 0;
    }

    gameObject.SetActive(false);
  }

  void OnClick() {
    if (!objectChallengeMissionWindow.activeSelf) {
      objectChallengeMissionWindow.SetActive (true);

      // Saving the flag keeps the highlight off on later enables.
      PlayerPrefs.SetInt("ChallengeMissionFirst", 1);
      objectHighLight.SetActive(false);
    }
  }
}
