/*
 * Shows or hides the lock over one collection slot: the slot in myCarTempID unlocks once upgraded,
 * and any other slot unlocks once purchased.
 */
using UnityEngine;

public class ChagoCollectionLockLogic : MonoBehaviour {
	public int index;
	public GameObject objectLock;
	private int selectmodel;


	
	// Use this for initialization
	void Start () {
		// Start only removes the lock; if the slot is still locked, the lock keeps whatever state
		// the scene gave it.
		if( index != AppGlobal.self.myCarTempID ){
			if( AppGlobal.self.IsPurchasedCar( index ) ){
				objectLock.SetActive( false );
			}
		}else{
			if( AppGlobal.self.IsUpgradedCar( index ) ){
				objectLock.SetActive( false );
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if( index == AppGlobal.self.myCarTempID ){
			// The upgrade check runs only when SelectModel changes, because selectmodel starts at
			// 0; other slots are checked every frame.
			if( selectmodel != AppGlobal.self.SelectModel ){
				selectmodel = AppGlobal.self.SelectModel;
				if( AppGlobal.self.IsUpgradedCar( index ) ){
					objectLock.SetActive( false );
				}else{
					objectLock.SetActive( true );				
				}
			}
		}else{
			if( AppGlobal.self.IsPurchasedCar( index ) ){
				objectLock.SetActive( false );
			}else{
				objectLock.SetActive( true );
			}		
		}
	}
}
