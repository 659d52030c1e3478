/*
 * Once told the tips have finished showing, waits half a second and then activates each listed
 * button in order, 0.3 seconds apart. Enabling the object by itself starts nothing.
 */
using UnityEngine;
using System.Collections;

public class DalligoBattleGoogleMultiWindowButtonsLogic : MonoBehaviour {

	public GameObject[] objectButtonList;

	void OnEnable ()
    {
    
	}

	IEnumerator TaskButtonsMove()
    {
		yield return new WaitForSeconds(0.5f);

		for(int i=0;i<objectButtonList.Length;i++)
        {
            objectButtonList[i].SetActive(true);
            yield return new WaitForSeconds(0.3f);
		}
    }

	public void OnFinishedTipActive()
    {
		StartCoroutine("TaskButtonsMove");
	}
}
