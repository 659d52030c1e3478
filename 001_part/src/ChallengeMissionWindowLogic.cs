/*
 * Checks run results against nine challenge missions and pays their rewards. CheckChallengeMission
 * compares each mission's counter on RunMainLogic.self with the threshold for its current step
 * from AppGlobal.self.MissionStep. It returns 2.5 per mission met and starts TaskMissionComplete
 * if any mission is met. That coroutine repeats the checks and, for each mission met, awards
 * coins, advances the step and shows the success popup, pausing between popups.
 */
using UnityEngine;
using System.Collections;

public class ChallengeMissionWindowLogic : MonoBehaviour {
  public static ChallengeMissionWindowLogic self;

  public GameObject objectSuccessWindow;
  /// <summary>
  /// Each array holds the thresholds for one mission, indexed by that mission's current step (0 to
  /// 2). A step of 3 or more means the mission is finished and is skipped.
  /// </summary>
  int[] boltCount = {200, 500, 1000};
  int[] coinCount = {100, 200, 500};
  int[] batteryCount = {50, 100, 200};
  int[] motorCount = {30, 50, 100};
  int[] tireCount = {30, 50, 100};
  int[] boosterCount = {30, 50, 100};
  int[] klaxonCount = {20, 40, 80};
  int[] eventScore = {100000, 250000, 500000};
  int[] pitinCount = {3, 5, 10};

  /// <summary>
  /// Coin reward per completed step, indexed the same way as the thresholds.
  /// </summary>
  int[] rewardCoin = {300, 1000, 3000};

  int MAX_CHALLENGEMISSION = 9;

  void  Awake () {
    self = this;
  }

  /// <summary>
  /// With, say, the bolt and coin targets met, the result is 5.0. When nothing is met it returns 0
  /// and no coroutine starts.
  /// </summary>
  public float CheckChallengeMission () {
    float check = 0f;
    for (int i = 0; i < MAX_CHALLENGEMISSION; i++) {
      int step = AppGlobal.self.MissionStep (i);

      switch (i) {
      case 0:
	// This bound check skips finished missions instead of indexing past the end of the array.
	if (step < boltCount.Length) {
	  if (RunMainLogic.self.boltCount >= boltCount [step]) {
	    check += 2.5f;
	  }
	}
	break;
      case 1:
	if (step < coinCount.Length) {
	  if (RunMainLogic.self.coinCount >= coinCount [step]) {
	    check += 2.5f;
	  }
	}
	break;
      case 2:
	if (step < batteryCount.Length) {
	  if (RunMainLogic.self.batteryCount >= batteryCount [step]) {
	    check += 2.5f;
	  }
	}
	break;
      case 3:
	if (step < motorCount.Length) {
	  if (RunMainLogic.self.motorCount >= motorCount [step]) {
	    check += 2.5f;
	  }
	}
	break;
      case 4:
	if (step < tireCount.Length) {
	  if (RunMainLogic.self.tireCount >= tireCount [step]) {
	    check += 2.5f;
	  }
	}
	break;
      case 5:
	if (step < boosterCount.Length) {
	  if (RunMainLogic.self.boosterCount >= boosterCount [step]) {
	    check += 2.5f;
	  }
	}
	break;
      case 6:
	if (step < klaxonCount.Length) {
	  if (RunMainLogic.self.klaxonCount >= klaxonCount [step]) {
	    check += 2.5f;
	  }
	}
	break;
      case 7:
	if (step < eventScore.Length) {
	  if (RunMainLogic.self.eventPassScore >= eventScore [step]) {
	    check += 2.5f;
	  }
	}
	break;
      case 8:
	if (step < pitinCount.Length) {
	  if (RunMainLogic.self.pitinCount >= pitinCount [step]) {
	    check += 2.5f;
	  }
	}
	break;
      }
    }

    if (check > 0) {
      StartCoroutine ("TaskMissionComplete");
    }
    return check;
  }

  /// <summary>
  /// Re-reads each mission's step and counter at the moment it is reached, so it acts on current
  /// values rather than on the result of the earlier check.
  /// </summary>
  IEnumerator TaskMissionComplete () {
    for (int i = 0; i < MAX_CHALLENGEMISSION; i++) {
      int cur_step = AppGlobal.self.MissionStep (i);

      switch (i) {
      case 0:
	if (cur_step < boltCount.Length) {
	  if (RunMainLogic.self.boltCount >= boltCount [cur_step]) {
	    CompleteMission (i, cur_step);
	    // Each completion pauses the loop for 2.5 s, longer than the popup's 2.3 s show and hide,
	    // so one popup closes before the next one opens.
	    yield return new WaitForSeconds (2.5f);
	  }
	}
	break;
      case 1:
	if (cur_step < coinCount.Length) {
	  if (RunMainLogic.self.coinCount >= coinCount [cur_step]) {
	    CompleteMission (i, cur_step);
	    yield return new WaitForSeconds (2.5f);
	  }
	}
	break;
      case 2:
	if (cur_step < batteryCount.Length) {
	  if (RunMainLogic.self.batteryCount >= batteryCount [cur_step]) {
	    CompleteMission (i, cur_step);
	    yield return new WaitForSeconds (2.5f);
	  }
	}
	break;
      case 3:
	if (cur_step < motorCount.Length) {
	  if (RunMainLogic.self.motorCount >= motorCount [cur_step]) {
	    CompleteMission (i, cur_step);
	    yield return new WaitForSeconds (2.5f);
	  }
	}
	break;
      case 4:
	if (cur_step < tireCount.Length) {
	  if (RunMainLogic.self.tireCount >= tireCount [cur_step]) {
	    CompleteMission (i, cur_step);
	    yield return new WaitForSeconds (2.5f);
	  }
	}
	break;
      case 5:
	if (cur_step < boosterCount.Length) {
	  if (RunMainLogic.self.boosterCount >= boosterCount [cur_step]) {
	    CompleteMission (i, cur_step);
	    yield return new WaitForSeconds (2.5f);
	  }
	}
	break;
      case 6:
	if (cur_step < klaxonCount.Length) {
	  if (RunMainLogic.self.klaxonCount >= klaxonCount [cur_step]) {
	    CompleteMission (i, cur_step);
	    yield return new WaitForSeconds (2.5f);
	  }
	}
	break;
      case 7:
	if (cur_step < eventScore.Length) {
	  if (RunMainLogic.self.eventPassScore >= eventScore [cur_step]) {
	    CompleteMission (i, cur_step);
	    yield return new WaitForSeconds (2.5f);
	  }
	}
	break;
      case 8:
	if (cur_step < pitinCount.Length) {
	  if (RunMainLogic.self.pitinCount >= pitinCount [cur_step]) {
	    CompleteMission (i, cur_step);
	    yield return new WaitForSeconds (2.5f);
	  }
	}
	break;
      }
    }
  }

  void CompleteMission (int index, int step) {
    // Adds rewardCoin[step] to both missionCoin and MyCoin; step 1, for example, adds 1000 to
    // each. The label uses the step from before the increase, so its text names the step just
    // completed.
    AppGlobal.self.missionCoin += rewardCoin [step];
    AppGlobal.self.MissionStepIncrease (index);
    AppGlobal.self.MyCoin += rewardCoin [step];

    objectSuccessWindow.GetComponent<ChallengeMissionSucessWindowLogic> ().SetLabel (index, step);
    // SetLabel runs before activation, so the key is already set when the window's OnEnable starts
    // its animation.
    objectSuccessWindow.SetActive (true);
  }
}
