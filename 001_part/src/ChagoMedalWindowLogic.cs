/*
 * Shows earned medals as a row of icons under this object once the Google Play connection is up.
 * Update calls CheckAchievements every frame, and each medal is created at most once because its
 * field stays non-null after instantiation. The shared index counter picks the next slot, so
 * medals line up leftward, 45 units apart, in the order they are first found unlocked. The score
 * medal also takes a higher sprite tier from further unlocked achievements, read only when the
 * medal is created.
 */
using UnityEngine;

public class ChagoMedalWindowLogic : MonoBehaviour
{
    #region <AppGlobal Variable>

    /// <summary>
    /// Static reference to the instance, set in Awake.
    /// </summary>
    public static ChagoMedalWindowLogic self;

    #endregion

    #region <Inspector Variable>

    public GameObject objectPrefabScore;
    public GameObject objectPrefabRun;
    public GameObject objectPrefabCoin;
    public GameObject objectPrefabGem;
    public GameObject objectPrefabAssem;

    #endregion

    #region <Sytem Variable>

    private GameObject objectMedalScore;
    private GameObject objectMedalRun;
    private GameObject objectMedalAssem;
    private GameObject objectMedalCoin;
    private GameObject objectMedalGem;
    /// <summary>
    /// Number of medals placed so far; a new medal goes to x = index * -45 and then the counter
    /// increments, so the third medal found sits at x = -90.
    /// </summary>
    private int index;

    #endregion

    #region <Unity System Function>

	void Awake()
	{
        self = this;
	}

    void Update()
    {
        // Polling every frame lets a medal appear as soon as its achievement data arrives, at the
        // cost of repeating the lookups each frame.
        CheckAchievements();
    }

    #endregion

    public void CheckAchievements()
    {
        // While not connected nothing is shown, and the check simply runs again next frame.
        if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
        {
            return;
        }

        // Waits until exactly nine achievements are loaded, so the lookups by ID below do not run
        // on a partial set.
        if (SA_Singleton<GooglePlayManager>.instance.achievements.Count != 9)
        {
            return;
        }

        // 스코어 메달을 체크한다.
        if (SA_Singleton<GooglePlayManager>.instance.achievements["CgkInMqOi50CEAIQAg"].state == GPAchievementState.STATE_UNLOCKED)
        {   

            // The score medal takes the next place, like the other medals.
            if (objectMedalScore == null)
            {
                objectMedalScore = Instantiate(objectPrefabScore);

                // Local position and scale are set after parenting because assigning the parent
                // keeps the prefab's world placement.
                objectMedalScore.transform.parent = transform;
                objectMedalScore.transform.localPosition = new Vector3(index * -45.0f, 0.0f, 0.0f);
                objectMedalScore.transform.localScale = Vector3.one;

                index++;

                // Later checks overwrite earlier ones, so the sprite ends at the highest unlocked
                // tier; with tiers 2 and 4 unlocked but not 5 it ends as chago_medal_score4. A
                // tier unlocked after creation does not change the sprite.
                if (SA_Singleton<GooglePlayManager>.instance.achievements["CgkInMqOi50CEAIQAw"].state == GPAchievementState.STATE_UNLOCKED)
                {
                    objectMedalScore.GetComponent<UISprite>().spriteName = "chago_medal_score2";
                }

                if (SA_Singleton<GooglePlayManager>.instance.achievements["CgkInMqOi50CEAIQBA"].state == GPAchievementState.STATE_UNLOCKED)
                {
                    objectMedalScore.GetComponent<UISprite>().spriteName = "chago_medal_score3";
                }

                if (SA_Singleton<GooglePlayManager>.instance.achievements["CgkInMqOi50CEAIQBQ"].state == GPAchievementState.STATE_UNLOCKED)
                {
                    objectMedalScore.GetComponent<UISprite>().spriteName = "chago_medal_score4";
                }

                if (SA_Singleton<GooglePlayManager>.instance.achievements["CgkInMqOi50CEAIQBg"].state == GPAchievementState.STATE_UNLOCKED)
                {
                    objectMedalScore.GetComponent<UISprite>().spriteName = "chago_medal_score5";
                }
            }
        }

        // 출발 횟수 메달을 체크한다.
        if (SA_Singleton<GooglePlayManager>.instance.achievements["CgkInMqOi50CEAIQBw"].state == GPAchievementState.STATE_UNLOCKED &&
            objectMedalRun == null)
        {
            // Same placement as the score medal: the next free slot, then the counter advances.
            objectMedalRun = Instantiate(objectPrefabRun);

            objectMedalRun.transform.parent = transform;
            objectMedalRun.transform.localPosition = new Vector3(index * -45.0f, 0.0f, 0.0f);
            objectMedalRun.transform.localScale = Vector3.one;

            index++;
        }

        // 조립 횟수 메달을 체크한다.
        if (SA_Singleton<GooglePlayManager>.instance.achievements["CgkInMqOi50CEAIQCg"].state == GPAchievementState.STATE_UNLOCKED &&
            objectMedalAssem == null)
        {
            objectMedalAssem = Instantiate(objectPrefabAssem);

            objectMedalAssem.transform.parent = transform;
            objectMedalAssem.transform.localPosition = new Vector3(index * -45.0f, 0.0f, 0.0f);
            objectMedalAssem.transform.localScale = Vector3.one;

            index++;
        }

        // 수집 코인 메달을 체크한다.
        if (SA_Singleton<GooglePlayManager>.instance.achievements["CgkInMqOi50CEAIQCA"].state == GPAchievementState.STATE_UNLOCKED && 
            objectMedalCoin == null)
        {
            objectMedalCoin = Instantiate(objectPrefabCoin);

            objectMedalCoin.transform.parent = transform;
            objectMedalCoin.transform.localPosition = new Vector3(index * -45.0f, 0.0f, 0.0f);
            objectMedalCoin.transform.localScale = Vector3.one;

            index++;
        }

        // 수집 보석 메달을 체크한다.
        if (SA_Singleton<GooglePlayManager>.instance.achievements["CgkInMqOi50CEAIQCQ"].state == GPAchievementState.STATE_UNLOCKED &&
            objectMedalGem == null)
        {
            objectMedalGem = Instantiate(objectPrefabGem);

            objectMedalGem.transform.parent = transform;
            objectMedalGem.transform.localPosition = new Vector3(index * -45.0f, 0.0f, 0.0f);
            objectMedalGem.transform.localScale = Vector3.one;

            index++;
        }
    }
}
