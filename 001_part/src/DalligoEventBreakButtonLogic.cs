/*
 * Brake button that mirrors the accelerator: holding it sets IsPressedBreak and clears
 * IsPressedAccel. SetTutorial makes it pulse between scale 1 and 1.2 every 0.5 seconds and shows a
 * hint.
 */
using UnityEngine;

public class DalligoEventBreakButtonLogic : MonoBehaviour {

	public GameObject objectAllert;
	
	void OnPress(bool press)
	{	
		DalligoEventWindowLogic.self.IsPressedBreak = press;
		if(press)
		{
			SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOCARFX , (int)SoundLogic.AUDIOCARFX.BREAK);
			DalligoEventWindowLogic.self.IsPressedAccel = false;
			TweenScale tween = GetComponent<TweenScale>();
			
			if(tween != null)
			{
				objectAllert.SetActive(false);
				Destroy(tween);
			}
			
			Time.timeScale = 1.0f;
		}else{
			// In tutorial step 4 outside battle mode, releasing the brake freezes time until the
			// next press.
			if(AppGlobal.self.TutorialStep == 4 && !press && RunMainLogic.self.mode != RunMainLogic.RUSH_MODE.BATTLE)
			{
				Time.timeScale = 0.0f;
			}
		}
	}
	
	public void SetTutorial()
	{
		gameObject.GetComponent<UIImageButton>().isEnabled = true;
		TweenScale tween = gameObject.AddComponent<TweenScale>();
		tween.style = UITweener.Style.PingPong;
		tween.from = Vector3.one;
		tween.to = new Vector3(1.2f , 1.2f , 1.0f);
		tween.duration = 0.5f;
		
		objectAllert.SetActive(true);
	}
}
