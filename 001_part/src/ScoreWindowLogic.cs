/*
 * Shows the running score. UpdateScore sums four parts at most once every 0.1 seconds and prints
 * the total with group separators. It widens the base sprite by digit count. When RunMainLogic's
 * multiplier differs from the shown value, a coroutine pops the multiplier label, updates its text
 * and repositions it.
 */
using UnityEngine;
using System.Collections;

public class ScoreWindowLogic : MonoBehaviour
{
    public GameObject   objectMultiply;
    public GameObject   objectMultipleValue;

    public UILabel      scoreLabel;
    public UISprite     spriteScoreBase;

    float				updateTime;

    int                 multipleValue = 1;

    public void UpdateScore(int scoreDistance, int scoreBolt, int scoreEvent, int scoreBreak)
    {
        if (Time.time - updateTime < 0.1f) // 스코어 업데이트는 0.1초에 한 번하도록 함
            return;
        updateTime = Time.time;

        int totalScore = scoreDistance + scoreBolt + scoreEvent + scoreBreak;

		scoreLabel.text = string.Format("{0:N0}", totalScore);

        // The width grows by 25 per digit band: 9,999 gives 175, 12,345 gives 200, and 10,000,000
        // or more gives 275.
        if (totalScore < 10000)
            spriteScoreBase.width = 175;
        else if (totalScore < 100000)
            spriteScoreBase.width = 200;
        else if (totalScore < 1000000)
            spriteScoreBase.width = 225;
        else if (totalScore < 10000000)
            spriteScoreBase.width = 250;
        else
            spriteScoreBase.width = 275;

        // 스코어 배율이 바뀌는 순간만 체크함(RunMainLogic.self.TotalScore에서 결과창을 위해 토탈 스코어는 다른 방식으로 계산한다)
        if (multipleValue != RunMainLogic.self.scoreMultiple)
        {
            // multipleValue is updated only 0.1 seconds into the coroutine, so the values differ
            // until that step runs.
            StartCoroutine("TaskScoreMultipleEffect");
        }
    }

    IEnumerator TaskScoreMultipleEffect()
    {
        // The label grows toward scale 3 over 0.3 seconds. The new value is set at 0.1 seconds
        // while it is enlarged, and shrinking begins at 0.3 seconds.
        iTween.ScaleTo(objectMultipleValue, new Vector3(3f, 3f, 3f), 0.3f);

        yield return new WaitForSeconds(0.1f);

        multipleValue = RunMainLogic.self.scoreMultiple;
        objectMultipleValue.GetComponent<UILabel>().text = multipleValue.ToString();

        // 자리수에 따른 위치 강제 변경
        if(multipleValue >= 10)
        {
            // Two-digit multipliers sit 12 units further left than one-digit ones, at x -8 instead
            // of 4.
            objectMultipleValue.transform.localPosition = new Vector3(-8f, -3f, 0f);
        }
        else
        {
            objectMultipleValue.transform.localPosition = new Vector3(4f, -3f, 0f);
        }

        yield return new WaitForSeconds(0.2f);
        iTween.ScaleTo(objectMultipleValue, Vector3.one, 0.3f);
    }
}
