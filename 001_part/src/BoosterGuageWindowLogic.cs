/*
 * Keeps a 0 to 100 booster gauge and shows it on a slider as half its fraction, so a full gauge
 * reads 0.5. IncreaseGuage adds 5 per call, or 10 with doubleBooster, but not while a drain is
 * running. UseBooster, ReChargeGuage and GameOver start TaskGuageResetAnimation. The usingBooster
 * flag keeps UseBooster and ReChargeGuage from starting a second drain.
 */
using UnityEngine;
using System.Collections;

public class BoosterGuageWindowLogic : MonoBehaviour {
	
	public UISlider slider;
	
	readonly float maxGuageValue = 100.0f;
	readonly float guageIncValue = 5.0f;
	
	float guageValue;
	
	float resetElapseTime;

	bool usingBooster;
	
	// Use this for initialization
	void Start ()
	{
		guageValue = 0.0f;
		resetElapseTime = AppGlobal.self.GetCarBoosterTime();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void IncreaseGuage()
	{
		if(usingBooster)
			return;

		if(RunMainLogic.self.doubleBooster)
		{
			guageValue += guageIncValue * 2.0f;
		}else{
			guageValue += guageIncValue;
		}
		
		if(guageValue > maxGuageValue)
			guageValue = maxGuageValue;		
		
		// Example: 20 plain calls from empty reach 100, and the slider shows 100 / 100 / 2 = 0.5.
		slider.value = guageValue / maxGuageValue / 2.0f;
		
		
	}
	
	public void DecreaseGuage()
	{
		if(guageValue <= 0.0f)
			return;

		guageValue -= guageIncValue;
		if(guageValue < 0.0f)
			guageValue = 0.0f;

		slider.value = guageValue / maxGuageValue / 2.0f;
	}

	public void ChargeGuage()
	{
		guageValue = maxGuageValue;		
		slider.value = guageValue / maxGuageValue / 2.0f;
	}
	
	public void ReChargeGuage()
	{		
		guageValue = maxGuageValue;		
		slider.value = guageValue / maxGuageValue / 2.0f;
		if(!usingBooster)
		{
			usingBooster = true;
			StartCoroutine("TaskGuageResetAnimation");
		}
	}
	
	public void UseBooster()
	{
		if(usingBooster)
			return;
		
		usingBooster = true;
		StartCoroutine("TaskGuageResetAnimation");
	}
	
	IEnumerator TaskGuageResetAnimation()
	{
		// Spreads resetElapseTime over one-unit steps; with a full gauge of 100 and a booster time
		// of 5 seconds, each step waits 0.05 seconds.
		float spliteTime = resetElapseTime / (int)guageValue;
		while(true)
		{
			// If RunMainLogic turns manualBoost off, the gauge empties at once.
			if(!RunMainLogic.self.manualBoost)
			{
				guageValue = 0.0f;
				slider.value = 0.0f;
				usingBooster = false;
				
				break;
			}
			
			if(RunMainLogic.self.boostPause)
			{
				// While paused, the loop checks every frame without draining.
				yield return 0;
			}else{
				guageValue --;
				
				slider.value = guageValue / maxGuageValue / 2.0f;
				if(guageValue <= 0.0f)
				{
					usingBooster = false;
					break;
				}
				
				yield return new WaitForSeconds(spliteTime);				
			}
		}	
	}
	
	public void GameStart()
	{
		StartCoroutine("GuageChargeAnimation");
	}
	
	IEnumerator GuageChargeAnimation()
	{
		// Runs for 20 frames (i = 0, 5, ... 95) and lowers the slider by 0.025 each frame, 0.5 in
		// all.
		for(int i = 0; i < 100; i += (int)guageIncValue)
		{
			slider.value -= 0.025f;
			yield return 0;
		}
	}

	public void ContinuePlay()
	{
		slider.value = 0.0f;
	}
	
	public void GameOver()
	{
		StartCoroutine("TaskGuageResetAnimation");
	}
}
