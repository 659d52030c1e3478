/*
 * Marks its parent as the current popup when enabled, and on click hides the active object named
 * UpgradePanel.
 */
using UnityEngine;

public class ChagoUpgradeCancelButtonLogic : MonoBehaviour
{
	void OnEnable()
	{
		ChagoInputManager.self.SetPopup(transform.parent.gameObject);
	}

	void OnClick()
	{
		GameObject objectUpgradePanel = GameObject.Find("UpgradePanel");
		objectUpgradePanel.SetActive(false);
	}
}
