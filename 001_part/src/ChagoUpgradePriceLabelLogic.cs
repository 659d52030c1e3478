/*
 * Each time the label is enabled, it shows the selected car's coin upgrade price, such as "2,000".
 */
using UnityEngine;

public class ChagoUpgradePriceLabelLogic : MonoBehaviour
{
	void OnEnable()
	{
		GetComponent<UILabel>().text = string.Format("{0:N0}",AppGlobal.self.GetCarUpgradePriceByCoin(AppGlobal.self.myCarTempID));
	}
}
