/*
 * Each time this object is enabled, waits half a second and then activates the listed tips one by
 * one, 0.7 seconds apart.
 */
using UnityEngine;
using System.Collections;

public class DalligoBattleGoogleMultiWindowTipWindowLogic : MonoBehaviour {

    public GameObject[] objecTipsList;

	void OnEnable ()
    {
        StartCoroutine("TaskTipsMove");
	}

    IEnumerator TaskTipsMove()
    {
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < objecTipsList.Length; i++)
        {
            objecTipsList[i].SetActive(true);
            yield return new WaitForSeconds(0.7f);
        }
    }
}
