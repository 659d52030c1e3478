/*
 * Runs the end-of-run result screen each time its object is enabled. GameOver records the coin
 * total and best score, has AppGlobal compute the run's results, reports the score to
 * GoogleManager and may show one review prompt, then starts TaskResultProcess. That coroutine
 * slides the window in, plays the sounds, fills the labels and counts the coins up. It then waits
 * out any challenge-mission display with the buttons disabled and shows a jackpot when a gem was
 * won. OnDisable hides the offscreen object and zeros AppGlobal's result fields.
 */
using UnityEngine;
using System.Collections;

public class DalligoResultWindowLogic : MonoBehaviour {
    public UILabel	lableDistance;
    public UILabel	labelBolt;
    public UILabel	labelCoin;
    public UILabel	labelMyCoin;
    public UILabel	labelExp;
    public UILabel	labelTotalScore;
    public UILabel	labelTotalScoreBest;
	public GameObject   objectBestTag;
    public GameObject   objectOffscreen;
    public GameObject   objectRateGame;
    public GameObject   objectRateDesc;
    public GameObject   objectLikeGame;
    public GameObject   objectLikeDesc;
    public GameObject   objectRetry;
    public GameObject   objectHome;
    public GameObject   objectJackpot;

//data
    int                 oldCoin;
    /// <summary>
    /// Recorded before CalcDalligoResult runs, so the coin labels can count up from the old total
    /// and a new best can be detected by comparison.
    /// </summary>
    int                 oldBestScore;

    void    OnEnable()
    {
        GameOver();
    }

    void    OnDisable()
    {
        objectOffscreen.SetActive(false);

        // The results are cleared in AppGlobal whenever the window hides.
        AppGlobal.self.resultDistance   = 0;
        AppGlobal.self.resultBolt       = 0;
        AppGlobal.self.resultCoin       = 0;
        AppGlobal.self.missionCoin      = 0;
        AppGlobal.self.resultExp        = 0;
        AppGlobal.self.resultTotalScore = 0;
    }

    public void GameOver()
    {
        oldCoin = AppGlobal.self.MyCoin;
        oldBestScore = AppGlobal.self.resultTotalScoreBest;
        AppGlobal.self.CalcDalligoResult(RunMainLogic.self.mode, RunMainLogic.self.runLevel);

        // GoogleManager.self is checked first, so nothing is reported when no instance exists.
        if(GoogleManager.self)
        {
            GoogleManager.self.ReportAchievement(AppGlobal.self.resultTotalScore);
        }
		// The rating prompt needs no prior Google review, at least 5 accumulated runs and a new
		// best. Otherwise the like prompt needs the Google review done, no Facebook review and an
		// authorized Facebook session. At most one prompt shows per game over.
		if(AppGlobal.self.GoogleReview == 0 && 
           AppGlobal.self.AccumulatedRun >= 5 &&
		   AppGlobal.self.resultTotalScoreBest > oldBestScore)
        {
		    // The flag is saved to PlayerPrefs only the first time the prompt appears.
		    if(AppGlobal.self.ratedGame == 0)
		    {
		        AppGlobal.self.ratedGame = 1;
		        PlayerPrefs.SetInt("GoogleRateGame", 1);
            }
		    objectRateGame.SetActive(true);
		}
		else if(AppGlobal.self.GoogleReview == 1 &&
                AppGlobal.self.FacebookReview == 0 &&
                FacebookManager.self.IsAuthorized)
		{
            if(AppGlobal.self.likedGame == 0)
            {
                AppGlobal.self.likedGame = 1;
                PlayerPrefs.SetInt("FacebookLikeGame", 1);
            }
			objectLikeGame.SetActive(true);
        }

        StartCoroutine("TaskResultProcess");
    }

    IEnumerator TaskResultProcess()
    {
        yield return new WaitForSeconds(0.5f);

        GetComponent<TweenPosition>().Play(true);

        // A new best starts the tag coroutine alongside this one, then plays the fanfare and, 0.5s
        // later, the voice.
        if(AppGlobal.self.resultTotalScoreBest > oldBestScore)
        {
            StartCoroutine("TaskActiveBestTag");

            SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.FANFARE);
            yield return new WaitForSeconds(0.5f);
            SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOVOICE, (int)SoundLogic.AUDIOVOICE.HIGHSCORE);
        }
        else
            SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOVOICE, (int)SoundLogic.AUDIOVOICE.SOCLOSE);

        // {0:N0} formats with group separators and no decimals, e.g. 12345 becomes 12,345 in an
        // English culture.
        lableDistance.text      = string.Format("{0:N0}", AppGlobal.self.resultDistance);
        labelBolt.text          = string.Format("{0:N0}", AppGlobal.self.resultBolt);
        labelExp.text           = string.Format("{0:N0}", AppGlobal.self.resultExp);
        labelTotalScore.text    = string.Format("{0:N0}", AppGlobal.self.resultTotalScore);
        labelTotalScoreBest.text= string.Format("{0:N0}", AppGlobal.self.resultTotalScoreBest);
        // The coin label starts at 0 and the wallet at the old total, so the count-up below shows
        // the gain.
        labelCoin.text          = "0";
        labelMyCoin.text        = string.Format("{0:N0}", oldCoin);

        yield return new WaitForSeconds(1.0f);

        // More than 10 coins count up in 10 steps of resultCoin/10, and the last step sets the
        // exact total so the remainder shows: 47 coins run 4, 8, ..., 36, then 47.
        if(AppGlobal.self.resultCoin > 10)
        {
            int unitCoin    = AppGlobal.self.resultCoin / 10;
            int totalCoin   = 0;

            for(int i = 0; i < 10; i++)
            {
                if(i == 9)
                    totalCoin   = AppGlobal.self.resultCoin;
                else
                    totalCoin   += unitCoin;
                labelCoin.text      = string.Format("{0:N0}", totalCoin);
                labelMyCoin.text    = string.Format("{0:N0}", totalCoin+oldCoin);

                SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOCOIN, 0);

                yield return new WaitForSeconds(0.03f);
            }
        }
        else if(AppGlobal.self.resultCoin > 0)
        {
            int totalCoin   = 0;

            // 10 or fewer coins count up one at a time; zero coins skip the count-up.
            for(int i = 0; i < AppGlobal.self.resultCoin; i++)
            {
                totalCoin++;
                labelCoin.text      = string.Format("{0:N0}", totalCoin);
                labelMyCoin.text    = string.Format("{0:N0}", totalCoin+oldCoin);

                SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOCOIN, 0);

                yield return new WaitForSeconds(0.03f);
            }
        }

        
        float ellapseTime   = 0.0f;
        // Challenge missions are checked only from mission 9 on and only when that window exists.
        // The returned seconds set how long Home and Retry stay disabled.
        if(AppGlobal.self.MissionNumber >= 9 && ChallengeMissionWindowLogic.self)
        {
            ellapseTime = ChallengeMissionWindowLogic.self.CheckChallengeMission();
        }

        if(ellapseTime > 0.0f)
        {
            objectHome.GetComponent<UIButton>().isEnabled   = false;
            objectRetry.GetComponent<UIButton>().isEnabled  = false;
            yield return new WaitForSeconds(ellapseTime);
            objectHome.GetComponent<UIButton>().isEnabled   = true;
            objectRetry.GetComponent<UIButton>().isEnabled  = true;
        }

        // A won gem is reset to 0 here, and the jackpot is shown for 2s, followed by a 1.5s pause.
        if(AppGlobal.self.resultGem > 0)
        {
            AppGlobal.self.resultGem    = 0;
            objectJackpot.SetActive(true);
            yield return new WaitForSeconds(2.0f);
            objectJackpot.SetActive(false);
            yield return new WaitForSeconds(1.5f);
        }

   }

    /// <summary>
    /// Shows the best tag 0.7s after it starts, running alongside TaskResultProcess.
    /// </summary>
    IEnumerator TaskActiveBestTag()
    {
        yield return new WaitForSeconds(0.7f);
        objectBestTag.SetActive(true);
    }

    /// <summary>
    /// Shows the offscreen object; OnDisable hides it again.
    /// </summary>
    public void OnFinishedAnimation()
    {
        objectOffscreen.SetActive(true);
    }
}
