/*
 * Shows the stored best score with thousands separators, for example 12345 as "12,345" in an
 * English culture, then plays a tap sound half a second later.
 */
using UnityEngine;
using System.Collections;

public class MandlgoBestScoreLogic : MonoBehaviour {

    public GameObject objectScoreLabel;    

    // Use this for initialization
    void Start() {
        objectScoreLabel.GetComponent<UILabel>().text = string.Format("{0:N0}", AppGlobal.self.GetCarBestScore());
        StartCoroutine(TaskBestScoreBoardSound());
    }

    IEnumerator TaskBestScoreBoardSound()
    {
        yield return new WaitForSeconds(0.5f);
        SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOTITLE, (int)SoundLogic.AUDIOTITLE.TAP);
    }
}
