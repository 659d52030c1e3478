/*
 * Counts down a 99-second race clock shown as two digits. The clock starts four seconds after
 * SetStart, and the race ends once time runs out.
 */
using UnityEngine;
using System.Collections;

public class DalligoBattleStopWatchLogic : MonoBehaviour
{
    public UILabel labelTime;

    float elapsedTime;
    float startTime;
    bool isStart;

    void Start()
    {
        isStart = false;
    }

    public void SetStart()
    {
        StartCoroutine("TaskSetStart");
    }

	IEnumerator TaskSetStart()
    {
		yield return new WaitForSeconds(4.0f);
		startTime = Time.time;
		isStart = true;
	}

    void FixedUpdate()
    {
        if (isStart)
        {
            elapsedTime = Time.time - startTime;
            if (elapsedTime > 99.0f)
            {
                isStart = false;
                labelTime.text = "00";

                RunMainLogic.self.GamePreOver();
            }
            else
            {
                // Whole seconds are truncated before subtracting, so at 12.7 seconds elapsed the
                // label shows 87.
                labelTime.text = string.Format("{0:00}", 99 - (int)elapsedTime);
            }
        }
    }
}
