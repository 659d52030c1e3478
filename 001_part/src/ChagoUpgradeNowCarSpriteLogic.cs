/*
 * When the selected car changes, shows that car at its current grade and labels its current max
 * level.
 */
using UnityEngine;

public class ChagoUpgradeNowCarSpriteLogic : MonoBehaviour
{
	public GameObject objectMaxLevel;

	private int index = -1;

	private void Start()
	{
	}

	private void Update()
	{
		if (this.index != AppGlobal.self.myCarTempID)
		{
			this.index = AppGlobal.self.myCarTempID;
			int carGrade = AppGlobal.self.GetCarGrade(this.index);
			// The id and grade are joined with no separator, so car 1 at grade 2 gives
			// chago_car12.
			gameObject.GetComponent<UISprite>().spriteName = "chago_car" + this.index.ToString() + carGrade.ToString();
			this.objectMaxLevel.GetComponent<UILabel>().text = string.Format("Max Lv.{0}", AppGlobal.self.GetCarMaxLevel());
		}
	}
}
