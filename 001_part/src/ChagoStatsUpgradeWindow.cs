/*
 * Whenever the selected car changes, turns every button in objectButtonList back on, bringing back
 * any that hid themselves at max level.
 */
using UnityEngine;

public class ChagoStatsUpgradeWindow : MonoBehaviour
{
	public GameObject[] objectButtonList;

	private int index = -1;

	private void Start()
	{
	}

	private void Update()
	{
		if (this.index != AppGlobal.self.myCarTempID)
		{
			this.index = AppGlobal.self.myCarTempID;
			for (int i = 0; i < this.objectButtonList.Length; i++)
			{
				this.objectButtonList[i].SetActive(true);
			}
		}
	}
}
