/*
 * Runs the paid start of the maximum challenge. The button's light pulses until a click. A click
 * either opens a gem purchase or spends one gem to pick a random car and grade, dissolve the car
 * box and start the race three seconds later.
 */
using UnityEngine;
using System.Collections;

public class MaximumChallengeButtonLogic : MonoBehaviour 
{
	public GameObject objectGiveup;
	public GameObject obectWindow;
	public GameObject objectCarBox;
	public GameObject objectCar;
	public GameObject objectCamera;
	public GameObject objectLight;
	public GameObject[] objectGradeList;
	private bool isLightActive = true;	
	private bool isLightPowerup = true;

	void OnEnable()
	{
	}

	void Update()
	{
		if(isLightActive)
		{
			float intensity = objectLight.GetComponent<Light>().intensity;						
			
			if(isLightPowerup)
			{
				// Intensity eases toward 8 and turns back once above 7.6, then eases toward 0 and
				// turns back below 0.4. The loop stops once a click clears isLightActive.
				intensity = Mathf.Lerp(intensity,8.0f, Time.deltaTime * 2.5f);
				
				if(intensity > 7.6f) isLightPowerup = false;
			}
			else
			{
				intensity = Mathf.Lerp(intensity, 0.0f, Time.deltaTime * 2.5f);
				
				if(intensity < 0.4f) isLightPowerup = true;
			}
			
			objectLight.GetComponent<Light>().intensity = intensity; 
		}
	}
	
	void OnClick()
	{
		// Gem 

		if(AppGlobal.self.MyGem < 1) 
		{
			// With no gem, the click only starts a purchase of the gem0 item and nothing else
			// runs.
			if(GBilling.self)
			{
				GBilling.self.sku = "gem0";
				ObveniaHash.PayLoad(GBilling.self.sku);
			}
			
			return;
		}
	
		// Cost
		
		AppGlobal.self.MyGem--;

		isLightActive = false;
		
		GetComponent<UIButton>().isEnabled = false;
		objectGiveup.GetComponent<UIButton>().isEnabled = false;

		// Integer Random.Range excludes the maximum, so the car runs from 0 to maxcar - 1 and the
		// grade from 0 to MAX_GRADE - 1; car 3 with grade 1 gives the sprite chago_car31.
		int carIndex = Random.Range(0, AppGlobal.self.maxcar);
		int carGrade = Random.Range(0, AppGlobal.self.MAX_GRADE);
	
		RunCarLogic.self.SetCar(carIndex,carGrade);
		RunTrackLogic.self.ManualInit(RunMainLogic.RUSH_MODE.MAXIMUM);
			
		objectCar.GetComponent<UISprite>().spriteName = "chago_car" + carIndex.ToString() + carGrade.ToString();
	
		objectGradeList[carGrade].SetActive(true);
		
		objectCarBox.GetComponent<MaximumCarDesolve>().StartDesolve();
		
		StartCoroutine("TaskWaitGameStart");							
	}
	
	private IEnumerator TaskWaitGameStart()
	{
		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.ACCEL);
		
		yield return new WaitForSeconds(3f);
	
		objectCamera.GetComponent<TweenRotation>().PlayForward();
	
		RunMainLogic.self.GameStart(2.0f);
		
		obectWindow.SetActive(false);					
	}			
}
