/*
 * Shows warning panels by index, one activation at a time. ActiveWarnning returns false while an
 * activation is running. Otherwise, after 0.5 seconds it activates the panel, and after 0.8 more
 * it pushes other active panels down. After a final 1 second it clears the busy flag, 2.3 seconds
 * in all. DeactiveWarnning is refused while busy; otherwise it hides the panel and lifts the
 * others.
 */
using UnityEngine;
using System.Collections;

public class WarnningPanelManagerLogic : MonoBehaviour
{
	public static WarnningPanelManagerLogic	self;

	public GameObject[] objectList;

	bool processActive;

	void Awake ()
	{
		self = this;		
	}

    public bool ActiveWarnning(int index)
    {
        // While busy the request is dropped, not queued; the caller gets false and must try again.
        if (processActive)
            return false;

        processActive = true;

        StartCoroutine("TaskMoveDown", index);

        return true;
    }

    IEnumerator TaskMoveDown(int index)
    {
        yield return new WaitForSeconds(0.5f);

        // The panel shows 0.5 seconds after the request, and the others move 0.8 seconds after
        // that.
        objectList[index].SetActive(true);

        // 워닝창이 3개가 동시에 활성화되면 화면에 가리게된다, 이를 막기위해서 새로운 워닝창이 떴을 때 기존 워닝창은 밀어냅시다                
        yield return new WaitForSeconds(0.8f);

        for (int i = 0; i < objectList.Length; ++i)
        {
            if (i == index)
                continue;

            // Inactive panels are never moved.
            if (objectList[i].activeSelf == false)
                continue;

            // Only panels at scale below 0.9 are pushed down 60 here, and DeactiveWarnning lifts
            // only those.
            if (objectList[i].transform.localScale.x < 0.9f)
            {
                Vector3 pos = objectList[i].transform.localPosition;
                pos.y = pos.y - 60f;
                objectList[i].transform.localPosition = pos;
            }
        }

        yield return new WaitForSeconds(1f);

        processActive = false;
    }

    public bool DeactiveWarnning(int index)
    {
        // Refused during an activation, so nothing is hidden and the caller must retry.
        if (processActive)
            return false;

        objectList[index].SetActive(false);

        // off 되면 다른 놈들 돌아오기
        for (int i = 0; i < objectList.Length; ++i)
        {
            if (i == index)
                continue;

            if (objectList[i].activeSelf == false)
                continue;

            // Each deactivation lifts a panel by 60 once. A panel pushed by two activations sits
            // 120 lower, and after one deactivation it is 60 lower.
            if (objectList[i].transform.localScale.x >= 0.9f)
                continue;

            Vector3 pos = objectList[i].transform.localPosition;
            pos.y = pos.y + 60f;
            objectList[i].transform.localPosition = pos;
        }

        return true;
    }
}
