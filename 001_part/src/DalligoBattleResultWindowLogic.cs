/*
 * When enabled, shows the win or lose banner with its sound. It copies the accumulated experience
 * and coin totals into their labels and zeroes them so they are not carried into the next result.
 * If any gem was earned, it waits one second, clears that count and shows the jackpot object for
 * two seconds.
 */
using UnityEngine;
using System.Collections;

public class DalligoBattleResultWindowLogic : MonoBehaviour {

	public GameObject objectWin;
	public GameObject objectLose;
	public GameObject objectCoinLable;
	public GameObject objectExpLable;

	public GameObject objectJackpot;

	void OnEnable () {
		if(GoogleMultiManager.self.IsWin())
        {
			objectWin.SetActive(true);
            SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.FANFARE);
		}
		else
        {
			objectLose.SetActive(true);
            SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOVOICE, (int)SoundLogic.AUDIOVOICE.SOCLOSE);
		}

        objectExpLable.GetComponent<UILabel>().text = AppGlobal.self.resultExp.ToString();
        objectCoinLable.GetComponent<UILabel>().text = AppGlobal.self.resultCoin.ToString();

        AppGlobal.self.resultExp = 0;
        AppGlobal.self.resultCoin = 0;

		StartCoroutine("TaskResultGem");
	}

	IEnumerator TaskResultGem()
    {
        if (AppGlobal.self.resultGem > 0)
        {
            yield return new WaitForSeconds(1.0f);

            AppGlobal.self.resultGem = 0;            

            objectJackpot.SetActive(true);
            yield return new WaitForSeconds(2.0f);

            objectJackpot.SetActive(false);
            yield return new WaitForSeconds(1.5f);
        }
    }
}
