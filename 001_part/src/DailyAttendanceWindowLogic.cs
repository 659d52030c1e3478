/*
 * Plays the daily attendance popup each time the window is enabled. After 0.4 s it checks
 * ElapsedDay. Below 1 it hides at once. At exactly 1 it continues the streak. Any larger value
 * restarts the streak at 1. On the two new-day paths it slides the board in, ticks check boxes,
 * plays an effect and pays coins from rewardCoins. isActive blocks closing until the rewards are
 * paid, and the window is then passed to ChagoInputManager.
 */
using UnityEngine;
using System.Collections;

public class DailyAttendanceWindowLogic : MonoBehaviour {
	public GameObject[]	objectCheckList;
	public GameObject	objectOffScreen;
	public GameObject	objectAnimator;
	public GameObject	objectEffect;
	public GameObject	objectOkButton;
	
	private bool		isActive;
	/// <summary>
	/// Coins per streak count, indexed by AttendanceCount after it has been set for today: count 3
	/// pays 300 and count 5 pays 1000.
	/// </summary>
	private int[]		rewardCoins = new int[] { 0, 100, 200, 300, 400, 1000 };
	
	// Use this for initialization
	void OnEnable () {
		// The flag is reset on every enable, so a reopened window can't be closed before its new
		// sequence finishes.
		isActive = false;
		StartCoroutine( "TaskShowDelay" );
	}
	
	
	/// <summary>
	/// Clicks do nothing until isActive is set. After that, a click deactivates the shade, the OK
	/// button, the board and the window together.
	/// </summary>
	public void OnClick () {
		if( !isActive )
			return;

		objectOffScreen.SetActive( false );
		objectOkButton.SetActive( false );	
		objectAnimator.SetActive( false );
		gameObject.SetActive( false );
	}
	
	IEnumerator TaskShowDelay(){  
		yield return new WaitForSeconds( 0.4f );
		
		if( AppGlobal.self.ElapsedDay < 1 ){
			isActive = true;
			gameObject.SetActive( false );
			yield break;
		}else if( AppGlobal.self.ElapsedDay == 1 ){
			// Waits one frame after activating the board, then iTween moves it to the origin over
			// 0.5 s.
			objectAnimator.SetActive( true );

			yield return null;
			iTween.MoveTo( objectAnimator, Vector3.zero, 0.5f );
				
			yield return new WaitForSeconds( 0.5f );
				
			objectOffScreen.SetActive( true );
			
			AppGlobal.self.AttendanceCount++;
			
			// Ticks one box per attendance, 0.2 s apart, so objectCheckList needs at least
			// AttendanceCount entries.
			for( int i = 0; i < AppGlobal.self.AttendanceCount; i++ ){
				yield return new WaitForSeconds( 0.2f );
			
				objectCheckList[i].SetActive( true );
				SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOTITLE, (int)SoundLogic.AUDIOTITLE.TAP);
			}
		
			StartCoroutine( "TaskActiveEffect" );
			yield return new WaitForSeconds( 2.0f );
		
			// The count is captured before the reset below, so the fifth day pays rewardCoins[5] =
			// 1000 coins as well as 5 gems, and the streak then starts over from 0.
			int rewardAttendance = AppGlobal.self.AttendanceCount;
			AppGlobal.self.AttendanceTime = System.DateTime.Now;
			SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COIN);
			
			if( AppGlobal.self.AttendanceCount >= 5 ){
				AppGlobal.self.AddGem( 5 );
				AppGlobal.self.AttendanceCount = 0;
			}
			
			AppGlobal.self.MyCoin += rewardCoins[rewardAttendance];
			
			yield return new WaitForSeconds( 0.3f );
			
			isActive = true;
			ChagoInputManager.self.SetPopup( gameObject );
			
		}else{
			objectAnimator.SetActive( true );

			yield return null;
			iTween.MoveTo( objectAnimator, Vector3.zero, 0.5f );
			
			yield return new WaitForSeconds( 0.5f );
			
			objectOffScreen.SetActive( true );
			
			// A longer gap restarts the streak at 1, ticks only the first box and pays
			// rewardCoins[1] = 100.
			AppGlobal.self.AttendanceCount = 1;
			AppGlobal.self.AttendanceTime = System.DateTime.Now;
			
			yield return new WaitForSeconds( 0.2f );
			objectCheckList[0].SetActive( true );
			SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOTITLE, (int)SoundLogic.AUDIOTITLE.TAP);
			
			StartCoroutine( "TaskActiveEffect" );
			yield return new WaitForSeconds( 2.0f );
			SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COIN);
			AppGlobal.self.MyCoin += rewardCoins[AppGlobal.self.AttendanceCount];
			
			yield return new WaitForSeconds( 0.3f );
			
			isActive = true;
			ChagoInputManager.self.SetPopup( gameObject );
		}
		
		// Reached only on the two new-day paths, because the under-a-day path leaves earlier with
		// yield break.
		objectOkButton.SetActive( true );			
	}
	
	IEnumerator TaskActiveEffect(){
		yield return new WaitForSeconds( 0.2f );
		objectEffect.SetActive( true );
			
		yield return new WaitForSeconds( 1.6f );
		objectEffect.SetActive( false );
	}
	
	/// <summary>
	/// A sliding close: it hides the shade, moves the board to x = -1000 over 0.3 s, then
	/// deactivates the OK button, the board and the window.
	/// </summary>
	IEnumerator TaskHideDelay(){
		objectOffScreen.SetActive( false );
		yield return new WaitForSeconds( 0.1f );
		iTween.MoveTo( objectAnimator, new Vector3( -1000, 0, 0 ), 0.3f );	
		yield return new WaitForSeconds( 0.5f );
		objectOkButton.SetActive( false );	
		objectAnimator.SetActive( false );
		gameObject.SetActive( false );
	}	
}
