using UnityEngine;

/// <summary>
/// Picks which controls show for the viewed car and model. Model 0 shows the buy button together
/// with either the price or the tip; other models show either the upgrade button or the buy button
/// with the tip.
/// </summary>
public class ChagoCollectionWindowLogic : MonoBehaviour {
	public GameObject objectTipLabel;
	public GameObject objectMandlgoButton;
	public GameObject objectUpgradeButton;
	public GameObject objectCarPrice;
	/// <summary>
	/// Starts at -1 so that it never matches a real value, and the first Update lays out the controls.
	/// </summary>
	private int modelIndex = -1;
	private int carIndex = -1;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if( carIndex != AppGlobal.self.myCarTempID || modelIndex != AppGlobal.self.SelectModel ){
			modelIndex = AppGlobal.self.SelectModel;
			carIndex = AppGlobal.self.myCarTempID;
			
			if( AppGlobal.self.SelectModel == 0 ){
				if( AppGlobal.self.IsUpgradedCar( AppGlobal.self.myCarTempID ) ){
					objectMandlgoButton.SetActive( true );
					objectTipLabel.SetActive( true );
					objectCarPrice.SetActive( false );
				}else{
					objectMandlgoButton.SetActive( true );
					objectTipLabel.SetActive( false );
					objectCarPrice.SetActive( true );					
				}
				objectUpgradeButton.SetActive( false );
			}else{
				if( AppGlobal.self.IsUpgradedCar( AppGlobal.self.myCarTempID ) ){
					objectUpgradeButton.SetActive( false );
					objectTipLabel.SetActive( true );
					objectMandlgoButton.SetActive( true );
				}else{
					objectUpgradeButton.SetActive( true );
					objectTipLabel.SetActive( false );
					objectMandlgoButton.SetActive( false );
				}
				objectCarPrice.SetActive( false );
			}
		}
	}
}
