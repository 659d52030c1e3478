/*
 * Drives the booster button from a slider's value and from presses, and runs the first two
 * tutorial steps by freezing Time.timeScale until the button is pressed. OnValueChange enables the
 * button when the slider reaches 0.5, or drops just above zero while a boost step is active, and
 * ends the booster once it empties. OnPress fires the booster on RunMainLogic and tells
 * BoosterGuageWindowLogic to either drain or refill its gauge, then disables the button again.
 */
using UnityEngine;
using System.Collections;

public class BoosterButtonLogic : MonoBehaviour {
	
	public static BoosterButtonLogic self;
	
	public BoosterGuageWindowLogic boosterGuageWindowLogic;
	
	public UISlider slider;
	
	public GameObject objectAlert1;
	public GameObject objectAlert2;
	
	void Awake()
	{
		self = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		GetComponent<UIImageButton>().isEnabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Eases any scale other than one back toward one, closing 10*deltaTime of the gap per
		// frame.
		if(transform.localScale != Vector3.one)
		{
			transform.localScale = Vector3.Lerp(transform.localScale , Vector3.one , Time.deltaTime * 10.0f);
		}
	}
	
	public void OnValueChange()
	{
		if(RunMainLogic.self.GameState != RunMainLogic.GAMESTATE.START &&
			RunMainLogic.self.GameState != RunMainLogic.GAMESTATE.PITIN &&
			RunMainLogic.self.GameState != RunMainLogic.GAMESTATE.SIGNAL)
			return;
		
		float value = slider.value;
		
		// 0.5 equals the value BoosterGuageWindowLogic writes for a full gauge (100 / 100 / 2).
		if(value >= 0.5f)
		{
			StartCoroutine("TaskBoostActiveEffect");
		}else if (value > 0.0f && value < 0.1f && RunMainLogic.self.boostStep > 0)
		{
			
			GetComponent<UIImageButton>().isEnabled = true;
			
			// In tutorial step 2 outside battle mode, the game freezes until the button is
			// pressed.
			if(AppGlobal.self.TutorialStep == 2 && RunMainLogic.self.mode != RunMainLogic.RUSH_MODE.BATTLE)
			{
				objectAlert2.SetActive(true);
				Time.timeScale = 0.0f;
			}
			
		}else if(value <= 0.04f && RunMainLogic.self.boostStep > 0){
			GetComponent<UIImageButton>().isEnabled = false;
			RunMainLogic.self.StopBooster();
		}else{
			GetComponent<UIImageButton>().isEnabled = false;
		}
	}
	
	IEnumerator TaskBoostActiveEffect()
	{
		if(AppGlobal.self.TutorialStep != 1)
			GetComponent<UIImageButton>().isEnabled = true;
		
		yield return new WaitForSeconds(0.3f);
		
		// In tutorial step 1 the button stays disabled for 0.3 seconds, then it is enabled, the
		// first hint shows and time freezes until OnPress.
		if(AppGlobal.self.TutorialStep == 1 && RunMainLogic.self.mode != RunMainLogic.RUSH_MODE.BATTLE)
		{
			GetComponent<UIImageButton>().isEnabled = true;
			objectAlert1.SetActive(true);
			Time.timeScale = 0.0f;
		}
			
	}
	
	void OnPress(bool pressed)
	{
		if(pressed)
		{
			if(RunMainLogic.self.GameState != RunMainLogic.GAMESTATE.START &&
				RunMainLogic.self.GameState != RunMainLogic.GAMESTATE.PITIN_READY)
				return;
			
		
			// A press while a boost step is active refills the gauge for another run; otherwise it
			// starts draining the current charge.
			if(RunMainLogic.self.boostStep > 0)
			{
				
				RunMainLogic.self.UseBooster();
				boosterGuageWindowLogic.ReChargeGuage();
				if(AppGlobal.self.TutorialStep == 2 && RunMainLogic.self.mode != RunMainLogic.RUSH_MODE.BATTLE)
				{
					objectAlert2.SetActive(false);
					Time.timeScale = 1.0f;
					// Advancing TutorialStep keeps this pause from happening again.
					AppGlobal.self.TutorialStep++;
				}
				
			}else{
				RunMainLogic.self.UseBooster();
				boosterGuageWindowLogic.UseBooster();
				
				if(AppGlobal.self.TutorialStep == 1 && RunMainLogic.self.mode != RunMainLogic.RUSH_MODE.BATTLE)
				{
					objectAlert1.SetActive(false);
					Time.timeScale = 1.0f;
					AppGlobal.self.TutorialStep++;
				}
			}

			GetComponent<UIImageButton>().isEnabled = false;
			
		}
	}
	
	public void Reset()
	{
		GetComponent<UIImageButton>().isEnabled = false;
	}
}
