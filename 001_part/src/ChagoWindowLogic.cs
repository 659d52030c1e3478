/*
 * Runs two start-up tasks. One opens the first-select panel and hides this window if none of cars
 * 0 to 2 is purchased, and otherwise opens the attendance panel. The other pays the level-up
 * reward.
 */
using UnityEngine;
using System.Collections;

public class ChagoWindowLogic : MonoBehaviour {
	public GameObject objectFirstSelectPanel;
	public GameObject objectAttendancePanel;
	public GameObject objectLevelupPanel;
	public GameObject objectLevelupRewardLabel;
	
	// Use this for initialization
	void Start () {
		StartCoroutine( "TaskActiveFirstSellectPanel" );
		StartCoroutine( "TaskActiveLevelupPanel" );
	}
	
	IEnumerator TaskActiveFirstSellectPanel(){
		yield return null;
		
		// Stops at the first purchased car, so one purchase is enough to skip the first-select
		// panel.
		for( int i = 0; i < 3; i++ ){
			if( AppGlobal.self.IsPurchasedCar( i ) ){
				objectAttendancePanel.SetActive( true );
				yield break;
			}
		}
		
		objectFirstSelectPanel.SetActive( true );
		gameObject.SetActive( false );
	}
	
	IEnumerator TaskActiveLevelupPanel(){
		yield return new WaitForSeconds( 0.2f );
		
		// CheckLevelup returns the number of levels gained, and each level pays 500 coins. For
		// example, 2 levels show 1000 and add it about 3 seconds after start (0.2 + 1.0 + 1.8 s).
		int diffLevel = AppGlobal.self.CheckLevelup();
		
		if( diffLevel > 0 ){
			yield return new WaitForSeconds( 1.0f );
			
			objectLevelupPanel.SetActive( true );
			objectLevelupRewardLabel.GetComponent<UILabel>().text = ((500 * diffLevel)).ToString();
			
			yield return new WaitForSeconds( 1.8f );
			
			// The coins are added only after the panel has shown the amount for 1.8 s, and the
			// panel closes 0.2 s later.
			AppGlobal.self.MyCoin += (500 * diffLevel);
			SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.COIN );
			
			yield return new WaitForSeconds( 0.2f );
			
			objectLevelupPanel.SetActive( false );
		}
	}
}
