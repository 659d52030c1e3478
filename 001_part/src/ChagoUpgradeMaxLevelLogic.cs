/*
 * Each time the label is enabled, it shows the car's maximum level in a form such as "LV.20".
 */
using UnityEngine;

public class ChagoUpgradeMaxLevelLogic : MonoBehaviour
{
	void OnEnable()
	{
		GetComponent<UILabel>().text = string.Format("LV.{0}", AppGlobal.self.GetCarMaxLevel());
	}
}
