/*
 * When the selected car changes, shows that car at its next grade and labels the max level that
 * grade allows.
 */
using UnityEngine;

public class ChagoUpgradeNextCarSpriteLogic : MonoBehaviour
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
			int nextGrade = AppGlobal.self.GetCarGrade(this.index) + 1;
			// The id and grade are joined with no separator, so car 1 at grade 2 gives
			// chago_car13.
			GetComponent<UISprite>().spriteName = "chago_car" + this.index.ToString() + nextGrade.ToString();
			this.objectMaxLevel.GetComponent<UILabel>().text = string.Format("Max Lv.{0}", AppGlobal.self.GetCarMaxLevelByNextGrade());
		}
	}
}
