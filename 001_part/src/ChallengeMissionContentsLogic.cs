/*
 * Freezes game time while this object is enabled and sets the time scale back to 1 when it is
 * disabled.
 */
using UnityEngine;

public class ChallengeMissionContentsLogic : MonoBehaviour {
  void OnEnable() {
    Time.timeScale = 0;
  }

  void OnDisable() {
    Time.timeScale = 1;
  }
}
