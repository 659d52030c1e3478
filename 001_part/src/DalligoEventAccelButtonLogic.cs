/*
 * Accelerator button for the event section. Holding it sets DalligoEventWindowLogic.IsPressedAccel
 * and clears IsPressedBreak, so only one pedal counts as held. For tutorial step 3 outside battle
 * mode, SetTutorial(true) makes the button pulse and shows a hint. The game runs while the button
 * is held and freezes again on release.
 */
using UnityEngine;

public class DalligoEventAccelButtonLogic : MonoBehaviour {
	
	public GameObject objectAllert;
	
	void OnPress(bool press)
	{	
		DalligoEventWindowLogic.self.IsPressedAccel = press;
		if(press)
		{
			SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.ACCEL);
			DalligoEventWindowLogic.self.IsPressedBreak = false;
			TweenScale tween = GetComponent<TweenScale>();
			if(tween != null)
			{
				objectAllert.SetActive(false);
				// The tween only exists while the tutorial pulse is on, so the first press removes
				// both the pulse and the hint.
				Destroy(tween);
			}
			Time.timeScale = 1.0f;
		}else{
			if(AppGlobal.self.TutorialStep == 3 && !press && RunMainLogic.self.mode != RunMainLogic.RUSH_MODE.BATTLE)
			{
				Time.timeScale = 0.0f;
			}
		}
	}
	
	public void SetTutorial(bool active)
	{
		if(active)
		{
			gameObject.GetComponent<UIImageButton>().isEnabled = true;
			TweenScale tween = gameObject.AddComponent<TweenScale>();
			tween.style = UITweener.Style.PingPong;
			tween.from = Vector3.one;
			tween.to = new Vector3(1.2f , 1.2f , 1.0f);
			tween.duration = 0.5f;
			
			objectAllert.SetActive(true);
		}else{
			objectAllert.SetActive(false);
			
			TweenScale tween = GetComponent<TweenScale>();
			Destroy(tween);
			
			gameObject.SetActive(false);
		}
	}
}
