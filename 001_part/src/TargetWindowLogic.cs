/*
 * Shows the gap between the player's score and a target. After 4 seconds it takes the first friend
 * as target, and after 1 more second Update starts. When logged in, passing the target moves on to
 * the next friend. When logged out, the target is the best total score and passing it turns the
 * label green. The label is refreshed at most every 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class TargetWindowLogic : MonoBehaviour
{
    public GameObject   objectFriendProfile;
    public GameObject   objectFriendScore;

    /// <summary>
    /// Stays empty until a friend target is set; NextFriend takes it to find the friend after the
    /// current one.
    /// </summary>
    string  targetId     = string.Empty;
    int     targetScore;

    /// <summary>
    /// Set once the current target is passed; logged in, it is cleared only when a next friend is
    /// found.
    /// </summary>
    bool    checkTarget;
    float   checkTime;
    float   updateScoreTime;

    bool    IsUpdate;

	// Use this for initialization
	void Start ()
    {
        StartCoroutine("TaskStartSetTarget");
	}

    IEnumerator TaskStartSetTarget()
    {
        yield return new WaitForSeconds(4f);
        
        // If FirstFriend returns null, SetTarget uses the player's stored score or the best total
        // score.
        SetTarget(SA_Singleton<SPFacebookGame>.instance.FirstFriend());

        yield return new WaitForSeconds(1f);

        // Update does nothing until this is set, one second after the first target request.
        IsUpdate = true;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(objectFriendScore == null || IsUpdate == false)
            return;

        int score = RunMainLogic.self.TotalScore;

        if (SA_Singleton<SPFacebookGame>.instance.IsLoggedIn)
        {
            // 타겟 score를 처음으로 초과 했을 떄
            if (score > targetScore)
            {
                // The new friend's score arrives 0.4 seconds later in TaskSetTarget. Until then
                // the score is still above the old target. The 1-second checkTime gap stops a
                // second switch: a pass at 10 s loads the next score at 10.4 s, and no switch can
                // happen before 11 s.
                if (!checkTarget && Time.time - checkTime > 1f)
                {
                    checkTime = Time.time;
                    checkTarget = true;
                    UpdateTarget();
                }
                else if (Time.time - updateScoreTime > 0.1f)
                {
                    updateScoreTime = Time.time;
                    objectFriendScore.GetComponent<UILabel>().text = (score - targetScore).ToString();
                }
            }
            else
            {
                if (Time.time - updateScoreTime > 0.1f)
                {
                    updateScoreTime = Time.time;
                    objectFriendScore.GetComponent<UILabel>().text = (targetScore - score).ToString();
                }
            }
        }
        else
        {
            if (score > targetScore)
            {
                // With no friends to step through, passing the target only turns the label green,
                // once.
                if (!checkTarget)
                {
                    checkTarget = true;
                    objectFriendScore.GetComponent<UILabel>().color = Color.green;
                }

                if (Time.time - updateScoreTime > 0.1f)
                {
                    updateScoreTime = Time.time;
                    objectFriendScore.GetComponent<UILabel>().text = (score - targetScore).ToString();
                }
            }
            else
            {
                if (Time.time - updateScoreTime > 0.1f)
                {
                    updateScoreTime = Time.time;
                    objectFriendScore.GetComponent<UILabel>().text = (targetScore - score).ToString();
                }
            }
        }
    }

    void UpdateTarget()
    {
        // 다음 타겟이 있으면 다음 타겟으로
        FacebookUserGameInfo info = SA_Singleton<SPFacebookGame>.instance.NextFriend(targetId);

        // With no next friend, the label turns green and checkTarget stays true, so no more
        // switches. SetTarget(null) then makes the player's own stored score the target.
        if (info != null)
        {
            objectFriendScore.GetComponent<UILabel>().text = "0";

            // Clearing the flag lets passing the new friend trigger the next switch.
            checkTarget = false;
        }
        else
        {
            // 없으면 현재 점수를 높히고 종료
            objectFriendScore.GetComponent<UILabel>().color = Color.green;
        }

        SetTarget(info);
    }

    void SetTarget(FacebookUserGameInfo info)
    {
        if(info != null)
        {
            StartCoroutine(TaskSetTarget(info));
        }
        else
        {
            // 친구의 점수가 없음


            if (SA_Singleton<SPFacebookGame>.instance.IsLoggedIn)
            {
                targetScore = SA_Singleton<SPFacebookGame>.instance.userInfo.score;
            }
            else
            {
                // 최고 득점자를 타겟으로 한다
                targetScore = AppGlobal.self.resultTotalScoreBest;
            }
        }
    }

    IEnumerator TaskSetTarget(FacebookUserGameInfo info)
    {
        // Starts the position tween in one direction; the new friend is loaded while it plays, and
        // the tween is then sent back.
        GetComponent<TweenPosition>().Play(true);

        yield return new WaitForSeconds(0.4f);

        // targetId and targetScore change only after the 0.4-second wait, so Update keeps
        // comparing against the old target until then.
        targetId = info.id;

        Texture texture = info.GetProfileImage(FacebookProfileImageSize.square);

        if (texture != null)
            objectFriendProfile.GetComponent<UITexture>().mainTexture = texture;
        else
        {
            // default profile image
            texture = Resources.Load("UI/Common/common_profile_Image") as Texture;
            objectFriendProfile.GetComponent<UITexture>().mainTexture = texture;
        }

        targetScore = info.score;

        GetComponent<TweenPosition>().Play(false);
    }
}
