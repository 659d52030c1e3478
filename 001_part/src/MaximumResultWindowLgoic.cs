/*
 * Shows the maximum-mode result when enabled. GameOver sets the coin reward from the total score,
 * calls CalcDalligoResultMaximum and starts a coroutine that slides the window in, fills the
 * labels, counts coins up and shows the reward and any gem jackpot. OnDisable hides the offscreen
 * object and zeroes the shared result fields, so the next run starts from zero.
 */
using UnityEngine;
using System.Collections;

public class MaximumResultWindowLgoic : MonoBehaviour 
{
	public UILabel lableDistance;
	public UILabel labelBolt;
	public UILabel labelCoin;
	public UILabel labelMyCoin;
	public UILabel labelExp;
	public UILabel labelTotalScore;
	public UILabel labelTotalScoreBest;
	public GameObject objectBestTag;
	public GameObject objectOffscreen;
	public GameObject objectRetry;
	public GameObject objectHome;
	public GameObject objectRewardCoin;
	public GameObject objectRewardCoinValue;
	public GameObject objectJackpot;

	private int oldCoin;
	
	void OnEnable()
	{	
		GameOver();
	}
	
	void OnDisable()
	{	
		objectOffscreen.SetActive(false);	
		
		AppGlobal.self.resultDistance = 0;
		AppGlobal.self.resultBolt = 0;
		AppGlobal.self.resultCoin = 0;
		AppGlobal.self.missionCoin = 0;
		AppGlobal.self.resultExp = 0;
		AppGlobal.self.resultTotalScore = 0;		
	}
	
	public void GameOver()
	{
		// The balance before this result is kept so the count-up can show it rising by the reward.
		oldCoin = AppGlobal.self.MyCoin;
		
		// Score tiers are checked highest first: a score of 350,000 lands in the 300,000 tier and
		// pays 300. A negative score matches no tier and leaves resultCoin as it was.
		if( AppGlobal.self.resultTotalScore >= 4000000 )
		{
			AppGlobal.self.resultCoin = 1000;
		}
		else if( AppGlobal.self.resultTotalScore >= 3000000 )
		{
			AppGlobal.self.resultCoin = 800;
		}		
		else if( AppGlobal.self.resultTotalScore >= 1000000 )
		{
			AppGlobal.self.resultCoin = 600;
		}	
		else if( AppGlobal.self.resultTotalScore >= 500000 )
		{
			AppGlobal.self.resultCoin = 400;
		}	
		else if( AppGlobal.self.resultTotalScore >= 300000 )
		{
			AppGlobal.self.resultCoin = 300;
		}	
		else if( AppGlobal.self.resultTotalScore >= 100000 )
		{
			AppGlobal.self.resultCoin = 200;
		}	
		else if( AppGlobal.self.resultTotalScore >= 0 )
		{
			AppGlobal.self.resultCoin = 50;
		}		
		
		AppGlobal.self.CalcDalligoResultMaximum();
		
		StartCoroutine("TaskResultProcess");
	}
	
	private IEnumerator TaskResultProcess()
	{
		yield return new WaitForSeconds(0.5f);		
		
		GetComponent<TweenPosition>().Play(true);
		
		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.FANFARE);
		
		yield return new WaitForSeconds(0.5f);		
		
		lableDistance.text = string.Format("{0:N0}", AppGlobal.self.resultDistance);
		labelBolt.text = string.Format("{0:N0}", AppGlobal.self.resultBolt);
		labelExp.text = string.Format("{0:N0}", AppGlobal.self.resultExp);
		
		labelTotalScore.text = string.Format("{0:N0}", AppGlobal.self.resultTotalScore);
		labelTotalScoreBest.text = string.Format("{0:N0}", AppGlobal.self.resultTotalScoreBestMaximum);
		
		labelCoin.text = "0";
		labelMyCoin.text = string.Format("{0:N0}", oldCoin);
				
		yield return new WaitForSeconds(1.0f);		

		// Counts up in ten steps of a tenth of the reward, with the last step set to the exact
		// total so division remainders are not lost; a reward of 50 shows 5, 10, ... 45, then 50.
		int unitCoin = AppGlobal.self.resultCoin / 10;
		int totalCoin = 0;
		
		for(int k=0; k< 10; k++)
		{
			if(k == 9)
			{
				totalCoin = AppGlobal.self.resultCoin;
			}
			else
			{	
				totalCoin += unitCoin;
			}
			
			labelCoin.text = string.Format("{0:N0}", totalCoin);
			labelMyCoin.text = string.Format("{0:N0}", totalCoin + oldCoin);
						
			SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOCOIN,0);			
			
			yield return new WaitForSeconds(0.03f);
		}
		
		// Coin Reward
		
		objectRewardCoinValue.GetComponent<UILabel>().text = string.Format("{0:N0}", AppGlobal.self.resultCoin);
		objectRewardCoin.SetActive(true);
		
		yield return new WaitForSeconds(1.5f);	
		
		objectRewardCoin.SetActive(false);		
		
		// Gem Jackpot
		
		if(AppGlobal.self.resultGem > 0)
		{
			AppGlobal.self.resultGem = 0;	
			
			objectJackpot.SetActive(true);
			
			yield return new WaitForSeconds(2.0f);		
			
			objectJackpot.SetActive(false);		
			
			yield return new WaitForSeconds(1.5f);					
		}				
	}
	
	/// <summary>
	/// Turns on the offscreen object, which OnDisable turns off again.
	/// </summary>
	public void OnFinishedAnimation()
	{
		objectOffscreen.SetActive(true);
	}	
}
