/*
 * Runs the event section: accelerator and brake buttons plus a score that grows for each tile
 * handled correctly. IsCollisionRed and IsCollisionBlue, which this class only clears, flag a tile
 * contact. Update checks each contact against the held pedal: a pass adds score based on time and
 * speed, and a miss zeroes the score and lowers a gauge. ActiveButton(true) resets and opens the
 * panel, while ActiveButton(false) closes it and credits the score to RunMainLogic.scoreEvent 0.4
 * seconds later. BestEnter pays a separate fixed bonus the same way.
 */
using UnityEngine;
using System.Collections;

public class DalligoEventWindowLogic : MonoBehaviour {
	
	public static DalligoEventWindowLogic self;
	
	public GameObject objectBreak;
	public GameObject objectAccel;
	public GameObject objectScore;
	public GameObject objectCameraShake;
	
	public GameObject objectBestEnterScore;
	public GameObject objectBestEnter;
	
	public GameObject objectShield;
	public GameObject objectKlaxon;
	
	public HudBTMLogic3 hudScoreLogic;
	
	public HudBTMLogic3 hudBestEnterScoreLogic;
	
	[HideInInspector]
	public bool IsPressedAccel;
	[HideInInspector]
	public bool IsPressedBreak;
	
	/// <summary>
	/// Time of the last scored or missed tile; a pass scores for the time elapsed since then.
	/// </summary>
	float lastTime;
	
	/// <summary>
	/// animationScore trails eventScore so the label counts up.
	/// </summary>
	int animationScore;
	int eventScore;
	
	[HideInInspector]
	public bool IsCollisionRed;
	[HideInInspector]
	public bool IsCollisionBlue;
	
	// Use this for initialization
	void Awake()
	{
		self = this;
	}
	
	void Start () 
	{
		objectBreak.GetComponent<UIImageButton>().isEnabled = false;
		objectAccel.GetComponent<UIImageButton>().isEnabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(eventScore != animationScore)
		{
			// Closes 3*deltaTime of the gap each frame, truncated to an integer.
			animationScore = (int)Mathf.Lerp((float)animationScore , (float)eventScore  , Time.deltaTime * 3.0f);
			
			objectScore.GetComponent<UILabel>().text = animationScore.ToString();	
			objectScore.transform.localScale = Vector3.Lerp(objectScore.transform.localScale , Vector3.one, Time.deltaTime * 3.0f);
		}
		
		// Tile checks run only while RunMainLogic.eventIn is set; the label easing above runs
		// regardless.
		if(!RunMainLogic.self.eventIn)
			return;

		// A red tile passes only when the brake is held and the accelerator is not; anything else
		// is a miss. Red is checked before blue.
		if((IsPressedAccel && IsCollisionRed) || (IsCollisionRed && !IsPressedBreak))
		{
			IsCollisionRed = false;
			ResetScoreByRedCollision();
			lastTime = Time.time;
		}else if((IsPressedBreak && IsCollisionBlue) || (IsCollisionBlue && !IsPressedAccel)){
			IsCollisionBlue = false;
			ResetScoreByBlueCollision();
			lastTime = Time.time;
		}else if(IsCollisionRed || IsCollisionBlue){			
			// Example: 0.5 s since the last tile at Speed 30 gives 0.5 * 100 * (900 / 30) = 1500,
			// which is then multiplied by scoreMultiple.
			int addScore = (int)((Time.time - lastTime) * 100.0f * (RunCarLogic.self.Speed*RunCarLogic.self.Speed/30.0f));
			eventScore += addScore * RunMainLogic.self.scoreMultiple;
			
			lastTime = Time.time;	
			IsCollisionRed = false;
			IsCollisionBlue = false;
            SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOITEM, (int)SoundLogic.AUDIOITEM.ITEM_EVENTTILE);
		   // Pops the label to 1.5 scale; Update eases it back to 1.
		   objectScore.transform.localScale = new Vector3(1.5f , 1.5f , 1.0f);
		}
	}
	
	public void ActiveButton(bool active)
	{
		if(active)
		{
			IsPressedAccel = false;
			IsPressedBreak = false;
			IsCollisionRed = false;
			IsCollisionBlue = false;
			
			eventScore = 0;
			animationScore = 0;
			lastTime = Time.time;
			
			objectBreak.SetActive(true);
			objectAccel.SetActive(true);
			objectScore.SetActive(true);
			objectShield.SetActive(false);
			objectKlaxon.SetActive(false);
			
			objectScore.GetComponent<UILabel>().text ="0";
			GetComponent<TweenPosition>().PlayForward();
		}else{
			GetComponent<TweenPosition>().PlayReverse();
			StartCoroutine("TaskScoreEffect");
		}
		
		if(active)
		{
			// Tutorial step 3 keeps both buttons disabled here; step 4 disables only the brake and
			// leaves the accelerator as it was.
			if(AppGlobal.self.TutorialStep == 3 && RunMainLogic.self.mode != RunMainLogic.RUSH_MODE.BATTLE)
			{
				objectAccel.GetComponent<UIImageButton>().isEnabled = false;
				objectBreak.GetComponent<UIImageButton>().isEnabled = false;
			}else if(AppGlobal.self.TutorialStep == 4 && RunMainLogic.self.mode != RunMainLogic.RUSH_MODE.BATTLE){
				objectBreak.GetComponent<UIImageButton>().isEnabled = false;
			}else{
				objectBreak.GetComponent<UIImageButton>().isEnabled = active;
				objectAccel.GetComponent<UIImageButton>().isEnabled = active;
			}
		}else{
			objectBreak.GetComponent<UIImageButton>().isEnabled = active;
			objectAccel.GetComponent<UIImageButton>().isEnabled = active;
		}
	}
	
	public void BestEnter()
	{
		objectBestEnter.SetActive(true);
		// Fixed reward, for example 20000 when scoreMultiple is 2.
		int score =10000 * RunMainLogic.self.scoreMultiple;
		
		objectBestEnterScore.GetComponent<UILabel>().text = score.ToString();

		StartCoroutine("TaskBestEnter" , score);
	}

	IEnumerator TaskBestEnter(int reward)
	{
		// Waits 0.8 s, hands the label to the hud, then credits the reward 0.4 s later.
		yield return new WaitForSeconds(0.8f);
		
		hudBestEnterScoreLogic.Add(objectBestEnter.transform);
		
		yield return new WaitForSeconds(0.4f);
	
		RunMainLogic.self.scoreEvent += reward;
	}

	IEnumerator TaskScoreEffect()
	{
		// A zero score is neither shown nor credited, and eventPassScore keeps its previous value.
		if(eventScore > 0)
		{
			objectScore.GetComponent<UILabel>().text = eventScore.ToString();
		
			hudScoreLogic.Add(objectScore.transform);
		}
		
		yield return new WaitForSeconds(0.4f);
		
		if(eventScore > 0)
		{
			RunMainLogic.self.scoreEvent += eventScore;
			RunMainLogic.self.eventPassScore = eventScore;
		}
		

		// Brings back the shield and klaxon that ActiveButton(true) hid.
		objectBreak.SetActive(false);
		objectAccel.SetActive(false);	
		objectShield.SetActive(true);
		objectKlaxon.SetActive(true);
	}
	
	/// <summary>
	/// Red miss: plays the fail sound and shakes the camera. In battle mode, or after tutorial step
	/// 4, it also lowers the MotorGuageWindowLogic gauge, then zeroes the event score.
	/// </summary>
	void ResetScoreByRedCollision()
	{
        SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOITEM, (int)SoundLogic.AUDIOITEM.ITEM_EVENTTILE_FAIL);
		objectCameraShake.GetComponent<ShakeCamera>().DoShake(0.15f, 0.01f);
		
		if(RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.BATTLE)
		{
			MotorGuageWindowLogic.self.DecreaseGuage();
		}else{
			if(AppGlobal.self.TutorialStep > 4)
				MotorGuageWindowLogic.self.DecreaseGuage();
		}
		
		eventScore = 0;
		objectScore.GetComponent<UILabel>().text = eventScore.ToString();
	}
	
	/// <summary>
	/// Blue miss: the same steps, but it lowers the TireGuageWindowLogic gauge instead.
	/// </summary>
	void ResetScoreByBlueCollision()
	{
        SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOITEM, (int)SoundLogic.AUDIOITEM.ITEM_EVENTTILE_FAIL);
		objectCameraShake.GetComponent<ShakeCamera>().DoShake(0.15f, 0.01f);

		if(RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.BATTLE)
		{
			TireGuageWindowLogic.self.DecreaseGuage();			
		}else{
			if(AppGlobal.self.TutorialStep > 4)
				TireGuageWindowLogic.self.DecreaseGuage();
		}
		
		eventScore = 0;
		objectScore.GetComponent<UILabel>().text = eventScore.ToString();
	}
}
