/*
 * Shows the best total score with thousands separators, and rewrites the label only when
 * AppGlobal's best rises above the cached bestScore, so a lower value is never shown.
 */
using UnityEngine;

public class ChagoBestScoreLogic : MonoBehaviour {

    private int bestScore;

	// Use this for initialization
	void Start () {
        UpdateBestScoreLabel();
	}
	
	// Update is called once per frame
	void Update () {
        if (bestScore < AppGlobal.self.resultTotalScoreBest) {
            UpdateBestScoreLabel();
        }
    }

    private void UpdateBestScoreLabel() {
        bestScore = AppGlobal.self.resultTotalScoreBest;
        GetComponent<UILabel>().text = string.Format("{0:N0}", bestScore);
    }
}
