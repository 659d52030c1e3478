/*
 * Keeps a UILabel showing the coin price of AppGlobal.self.myCarTempID, writing it on enable and
 * again whenever that ID differs from the one last written.
 */
using UnityEngine;

public class ChagoCollectionCarPriceLogic : MonoBehaviour {

	public GameObject objectPriceLabel;
	
	/// <summary>
	/// Last car ID whose price was written, so the label is only rewritten on change.
	/// </summary>
	private int index = -1;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		if( index != AppGlobal.self.myCarTempID )
		{
			objectPriceLabel.GetComponent<UILabel>().text = AppGlobal.self.GetCarPriceByCoin( AppGlobal.self.myCarTempID ).ToString();
			index = AppGlobal.self.myCarTempID;
		}
	}
	
	void OnEnable()
	{
		objectPriceLabel.GetComponent<UILabel>().text = AppGlobal.self.GetCarPriceByCoin( AppGlobal.self.myCarTempID ).ToString();
		index = AppGlobal.self.myCarTempID;
	}
}
