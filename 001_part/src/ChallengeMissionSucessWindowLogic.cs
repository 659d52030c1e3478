/*
 * Pops up the mission success window. On enable it shrinks to 0.1 scale, plays its TweenScale
 * forward with a fanfare, holds for 2 s, plays the tween back and deactivates itself 0.3 s later.
 * SetLabel is called before activation to choose the text.
 */
using UnityEngine;
using System.Collections;

public class ChallengeMissionSucessWindowLogic : MonoBehaviour {
  public GameObject objectDesc;

  void  OnEnable () {
    transform.localScale = new Vector3 (0.1f, 0.1f, 1);
    StartCoroutine ("TaskWindowActive");
  }

  IEnumerator TaskWindowActive () {
    GetComponent<TweenScale> ().PlayForward ();
    SoundLogic.self.Play (SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.FANFARE);
    yield return new WaitForSeconds (2f);
    GetComponent<TweenScale> ().PlayReverse ();
    yield return new WaitForSeconds (0.3f);
    gameObject.SetActive (false);
  }

  public void SetLabel (int index, int step) {
    // The key is built the same way as in the mission list, e.g. ChallengeMission40 for index 4 at
    // step 0.
    string key = "ChallengeMission" + index.ToString () + step.ToString ();
    objectDesc.GetComponent<UILocalize> ().key = key;
  }
}
