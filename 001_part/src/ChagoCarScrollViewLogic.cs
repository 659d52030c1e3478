/*
 * Shifts this object left by 192 units per car index at start.
 */
using UnityEngine;

public class ChagoCarScrollViewLogic : MonoBehaviour
{
	void Start () 
	{
		transform.localPosition = new Vector3(-AppGlobal.self.myCarTempID * 192, 0, 0);
	}
}
