/*
 * Opens the upgrade window on click and hides every window listed in objectDisableWindows. The
 * button's enabled state is read again each frame from IsUpgradedCar for myCarTempID.
 */
using UnityEngine;

public class ChagoStatsUpgradeOpen : MonoBehaviour 
{
	public GameObject objectUpgradeWindow; //set - in inspector
	public GameObject[] objectDisableWindows; //set - in inspector
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
		if (AppGlobal.self.IsUpgradedCar(AppGlobal.self.myCarTempID))
			GetComponent<UIButton>().isEnabled = true;
		else
			GetComponent<UIButton>().isEnabled = false;
	}

	void OnClick()
	{
		objectUpgradeWindow.SetActive(true);
 
		for (int i = 0; i < objectDisableWindows.Length; i++)
			objectDisableWindows[i].SetActive(false);
	}
}
