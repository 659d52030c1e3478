/*
 * On enable, marks the completed steps for mission index and sets the description key and coin
 * reward for the next step. Once all 3 steps are done, it shows the completion text and hides the
 * reward instead.
 */
using UnityEngine;

// ChallengeMission item script

public class ChallengeMissionItemLogic : MonoBehaviour {
  public int index;
  public GameObject objectReward;
  public GameObject objectRewardLabel;
  public GameObject[] objectStep;
  public GameObject objectDesc;
  private int max_step = 3;
  private int[] rewardCoin = {300, 1000, 3000};

  void OnEnable () {
    if (AppGlobal.self) {
      int step = AppGlobal.self.MissionStep (index);
      // Assumes objectStep has at least as many entries as the stored step.
      for (int i = 0; i < step; i++) {
	objectStep [i].SetActive (true);
      }

      if (step == max_step) {
	objectDesc.GetComponent<UILocalize> ().key = "ChallengeMissionComplete";
	objectReward.SetActive (false);
      }
      else {
	// The key joins the index and step digits, so index 2 at step 1 gives ChallengeMission21.
	string key = "ChallengeMission" + index.ToString () + step.ToString();
	objectDesc.GetComponent<UILocalize> ().key = key;

	// step is below max_step here, so it indexes rewardCoin directly. For example, step 1 shows
	// 1000.
	objectRewardLabel.GetComponent<UILabel> ().text = rewardCoin [step].ToString();
      }
    }
  }
}
