/*
 * Runs a slot mini-game for a pit stop: reels spin, the player stops them one at a time, and the
 * faces they land on charge three gauges. Enabling the object resets progress and starts
 * TaskMachineReady, which plays the intro and spins the reels through StartMachine. Each
 * StopRullet call records the current reel's face and then either re-arms input through
 * TaskButtonActive or, after the last reel, starts the result and exit coroutines together.
 */
using UnityEngine;
using System.Collections;

public class PitMachineLogic : MonoBehaviour 
{
	public GameObject steeringWindow;
	
	public GameObject objectBody;
	public GameObject[] slotList;
	public GameObject objectTipButton;
	public GameObject objectJackpot;

	public GameObject prefabRulletEffect;

	/// <summary>
	/// This is the input gate. At 1 a press stops a reel and at 0 presses are ignored; the button
	/// light shows it at intensity 8 for armed and 1 for closed.
	/// </summary>
	private int machineStep = 0;
	private int rulletIndex = 0;
	private int[] rulletResult = new int[3];

	private GameObject objectLight;

	// Use this for initialization
	void Start () 
	{
		objectLight = GameObject.Find ("PitButton Light");
		objectLight.GetComponent<Light>().intensity = 1.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}

	/// <summary>
	/// Runs each time the machine is shown, so every pit stop starts again from the first slot with
	/// input closed.
	/// </summary>
	void OnEnable()
	{
		rulletIndex = 0;
		machineStep = 0;
		
		StartCoroutine("TaskMachineReady");
	}
	
	IEnumerator TaskMachineReady()
	{
		for( int i=0;i<slotList.Length;i++)
		{
			slotList[i].transform.localRotation = Quaternion.identity;
		}
	
		GetComponent<DallatraUIButtonPlayAnimation>().PlayForward(0);
			
		yield return new WaitForSeconds(0.6f);

		objectTipButton.SetActive(true);
		if(AppGlobal.self.TutorialStep == 5)
		{
			DalligoTooltipWindowLogic.self.ActiveTooltip(5);
			AppGlobal.self.TutorialStep++;
		}
		
		objectBody.GetComponent<Animation>().Play("pit_Machine_start");
		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX,(int)SoundLogic.AUDIOFX.PITMACHINE_IN);
		
		yield return new WaitForSeconds(0.5f);
		
		StartMachine();
		
		yield return new WaitForSeconds(0.2f); 

		objectLight.GetComponent<Light>().intensity = 8.0f;
	}

	public void StartMachine()
	{
		machineStep = 1;
		for( int i=0; i<slotList.Length; i++ )
		{
			slotList[i].GetComponent<Animation>().Play("pit_spin");
	    }
	    
	    SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOMANDLGO,(int)SoundLogic.AUDIOMANDLGO.PITMACHINE_SLOT);
	}

	IEnumerator TaskMachaineResult()
	{
		SoundLogic.self.Stop(SoundLogic.AUDIOKIND.AUDIOMANDLGO);
		
		yield return new WaitForSeconds(0.5f);	
			
		// Keeps one counter per face value; for example, results {0,0,3} give counts {2,0,0,1}.
		int[] countByResult = new int[4];
		for( int i = 0; i < rulletResult.Length; i++ )
		{
			countByResult[rulletResult[i]]++;
		}
		
		// Three of face 3 is the jackpot, which plays the fanfare, shows the banner for two
		// seconds and adds one gem. Both branches wait 3.5 seconds in total.
		if(countByResult[3] == 3)
		{
			SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX,(int)SoundLogic.AUDIOFX.FANFARE);
			
			objectJackpot.SetActive(true);
			
			yield return new WaitForSeconds(2.0f);
			
			objectJackpot.SetActive(false);
			
			AppGlobal.self.MyGem++;
			
			yield return new WaitForSeconds(1.5f);
		}
		else
		{
			yield return new WaitForSeconds(3.5f);
		}
		
		// A triple charges its matching gauge with 1 and the other gauges with 0, and face 3 fills
		// all three. With no triple, each face adds 0.2 to its own gauge and each face 3 adds 0.2
		// to every gauge.
		if(countByResult[3] == 3)
		{
			TireGuageWindowLogic.self.ChargeByPitin(1.0f);
			MotorGuageWindowLogic.self.ChargeByPitin(1.0f);
			BatteryGuageWindowLogic.self.ChargeByPitin(1.0f);
		}
		else if(countByResult[0] == 3)
		{
			TireGuageWindowLogic.self.ChargeByPitin(1.0f);
			MotorGuageWindowLogic.self.ChargeByPitin(0.0f);
			BatteryGuageWindowLogic.self.ChargeByPitin(0.0f);
		}
		else if(countByResult[1] == 3)
		{
			MotorGuageWindowLogic.self.ChargeByPitin(1.0f);
			TireGuageWindowLogic.self.ChargeByPitin(0.0f);
			BatteryGuageWindowLogic.self.ChargeByPitin(0.0f);
		}
		else if(countByResult[2] == 3)
		{
			BatteryGuageWindowLogic.self.ChargeByPitin(1.0f);
			TireGuageWindowLogic.self.ChargeByPitin(0.0f);
			MotorGuageWindowLogic.self.ChargeByPitin(0.0f);
		}
		else
		{
			// For example, counts {2,0,0,1} give tire 0.4+0.2=0.6, motor 0.2 and battery 0.2.
			TireGuageWindowLogic.self.ChargeByPitin((countByResult[0]* 0.2f) + (countByResult[3]* 0.2f));
			MotorGuageWindowLogic.self.ChargeByPitin((countByResult[1]* 0.2f) + (countByResult[3]* 0.2f));
			BatteryGuageWindowLogic.self.ChargeByPitin((countByResult[2]* 0.2f) + (countByResult[3]* 0.2f));
		}

		// Reached four seconds after the last stop, after TaskMachaineStop has already called
		// Pitout at about 3.6 seconds. Deactivating also ends any coroutines still running on this
		// object.
		gameObject.SetActive(false);
	}

	public void StopRullet()
	{
		if(machineStep == 0 || rulletIndex >= slotList.Length )
			return;
		
		// Closing the gate first means repeated presses cannot stop several reels before
		// TaskButtonActive re-arms input.
		machineStep = 0;
		objectBody.GetComponent<Animation>().Play("pit_Machine_button");
		
		objectLight.GetComponent<Light>().intensity = 1.0f;

		StartCoroutine("TaskSelectSound");
		
		GameObject newEffect = Instantiate(prefabRulletEffect);
		newEffect.transform.parent = slotList[rulletIndex].transform.parent;
		newEffect.transform.localPosition = prefabRulletEffect.transform.localPosition;
		newEffect.transform.localRotation = prefabRulletEffect.transform.localRotation;
		
		Destroy(newEffect,0.7f);
		
		float angle = 0;
		Vector3 axis = Vector3.back;
		
		// The reel's angle in degrees picks the face by quarter turn; for example, 200 degrees
		// falls between 180 and 270, so it plays pit_stop2 and records 2.
		slotList[rulletIndex].transform.localRotation.ToAngleAxis(out angle, out axis);
		if(angle < 90.0f)
		{
			slotList[rulletIndex].GetComponent<Animation>().Play("pit_stop0");
			rulletResult[rulletIndex] = 0;
		}
		else if(angle < 180.0f)
		{
			slotList[rulletIndex].GetComponent<Animation>().Play("pit_stop1");
			rulletResult[rulletIndex] = 1;
		}
		else if(angle < 270.0f)
		{
			slotList[rulletIndex].GetComponent<Animation>().Play("pit_stop2");
			rulletResult[rulletIndex] = 2;
		}
		else if(angle < 360.0f)
		{
			slotList[rulletIndex].GetComponent<Animation>().Play("pit_stop3");
			rulletResult[rulletIndex] = 3;
		}	

		rulletIndex++;
		// After the last slot, the result and exit sequences run in parallel; otherwise input
		// reopens half a second later.
		if(rulletIndex >= slotList.Length)
		{
			StartCoroutine("TaskMachaineResult");
			StartCoroutine("TaskMachaineStop");
		}
		else
		{
			StartCoroutine("TaskButtonActive");
		}
	}
	
	IEnumerator TaskSelectSound()
	{
		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX,(int)SoundLogic.AUDIOFX.PITMACHINE_BTN);

		yield return new WaitForSeconds(0.2f);

		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX,(int)SoundLogic.AUDIOFX.PITMACHINE_SELECT);
	}
	
	IEnumerator TaskButtonActive()
	{
		yield return new WaitForSeconds(0.5f);
		
		machineStep = 1;		
		objectLight.GetComponent<Light>().intensity = 8.0f;		
	} 
	
	/// <summary>
	/// Hides the tip button, then plays the exit animation and reverses the window animation before
	/// handing control back through Pitout.
	/// </summary>
	IEnumerator TaskMachaineStop()
	{
		objectTipButton.SetActive(false);
		
		yield return new WaitForSeconds(1.5f);

		objectBody.GetComponent<Animation>().Play("pit_Machine_back");
						
		SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX,(int)SoundLogic.AUDIOFX.PITMACHINE_OUT);

		yield return new WaitForSeconds(1.1f);
		
		GetComponent<DallatraUIButtonPlayAnimation>().PlayReverse(0);

		yield return new WaitForSeconds(1.0f);

		RunMainLogic.self.Pitout();
	}
}
