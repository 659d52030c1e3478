/*
 * Spends 100 coins on one more booster and logs the purchase; with fewer than 100 coins it clicks
 * the CoinButton object instead.
 */
using UnityEngine;

public class ChagoBoosterBuyButtonLogic : MonoBehaviour {
	
	void OnClick () {
		if( AppGlobal.self.MyCoin < 100 ){
			GameObject objectCoin = GameObject.Find ( "CoinButton" );
			
			if( objectCoin ){
				objectCoin.SendMessage( "OnClick" );
			}
			
			return;
		}
		
		AppGlobal.self.MySBooster++;
		AppGlobal.self.MyCoin -= 100;
		
		FlurryManager.self.LogEventByPurchaseBooster();
		GoogleAnalytics.self.LogEventByPurchaseBooster();
	}
}
