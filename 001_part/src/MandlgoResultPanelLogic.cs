/*
 * Runs the end-of-assembly sequence. When the workbench's assembly index changes, it dims the
 * background light and shows result windows in turn, awarding coins and possibly a gem, then shows
 * the best score and Facebook controls. A static self reference lets the auto button set useAuto
 * before this runs.
 */
using UnityEngine;
using System.Collections;

public class MandlgoResultPanelLogic : MonoBehaviour {

    public static MandlgoResultPanelLogic self;

    public GameObject objectResultWindow;
    public GameObject objectBestScoreWindow;
    public GameObject objectFacebookButton;
    public GameObject objectFacebookPostMessage;
    public GameObject objectJackpot;
    public GameObject objectBallon;

    public UILabel labelCoin;
    public UILabel labelShadow;

    /// <summary>
    /// Set true by the auto-assemble button; it cuts the coin bonus and skips the gem roll.
    /// </summary>
    [HideInInspector]
    public bool useAuto;

    private int assemIndex;
    private Light bgLight;

	
    void Awake()
    {
        self = this;
    }

	// Use this for initialization
	void Start () {
        useAuto = false;
        assemIndex = 0;
        Workbench.self.assemIndex = 0;

        bgLight = GameObject.Find("BG Light").GetComponent<Light>();
    }
	
	// Update is called once per frame
	void Update () {
        // StartCoroutine runs each coroutine to its first yield immediately, so TaskResultActive
        // copies the new index this frame and the sequence starts only once per change.
        if (assemIndex != Workbench.self.assemIndex)
        {
            StartCoroutine(TaskChangeLight());
            StartCoroutine(TaskResultActive());
        }
	}

    IEnumerator TaskResultActive()
    {
        AppGlobal.self.AccumulatedAssem++;
        int bonusCoin = 0;
        // Bonus is 500 for the first assembly, or 300 if auto; after that it is 50, or 5 if auto.
        if (AppGlobal.self.firstAssem)
        {
            if (useAuto)
                bonusCoin = 300;
            else
                bonusCoin = 500;
            AppGlobal.self.firstAssem = false;
        }
        else
        {
            if (useAuto)
                bonusCoin = 5;
            else
                bonusCoin = 50;
        }

        labelCoin.text = string.Format("{0}", bonusCoin);
        labelShadow.text = string.Format("{0}", bonusCoin);

        // give gem
        if (useAuto == false)
        {
            // Integer Range excludes 100, so 10 of the 100 values win: a 10 percent chance of one
            // gem.
            int randGem = Random.Range(0, 100);
            if (randGem < 10)
            {
                // This flag makes the jackpot window appear later in this sequence.
                AppGlobal.self.resultGem = 1;
                AppGlobal.self.AddGem(1);
            }
        }

        AppGlobal.self.MyCoin += bonusCoin;
        assemIndex = Workbench.self.assemIndex;

        objectResultWindow.SetActive(true);
        yield return new WaitForSeconds(2f);
        objectResultWindow.SetActive(false);


        // give ballon
        int ballon = -1;
        string prefs = "car" + AppGlobal.self.myCarID.ToString() + "Balloon";
        PlayerPrefs.SetInt(prefs, ballon);
        
        if(ballon >= 0) {
            objectBallon.SetActive(true);
            objectBallon.GetComponent<MandlgoResultBallonLogic>().SetBallonValue(ballon);
            GameObject transformBallon = Instantiate(Resources.Load("Mandlgo/Ballon/gaegool")) as GameObject;
            transformBallon.transform.parent = objectBallon.transform;
            transformBallon.transform.localPosition = new Vector3(0, 120, 0);
            transformBallon.transform.localScale = Vector3.one;
            yield return new WaitForSeconds(4f);
            objectBallon.SetActive(false);
            yield return new WaitForSeconds(0.3f);
        }

        if (AppGlobal.self.resultGem > 0)
        {
            // Cleared before showing, so the jackpot appears once per win.
            AppGlobal.self.resultGem = 0;
            objectJackpot.SetActive(true);
            yield return new WaitForSeconds(2f);
            objectJackpot.SetActive(false);
            yield return new WaitForSeconds(1f);
        }
        objectBestScoreWindow.SetActive(true);
        // The post prompt appears at most once, only while no post has been made, and this is also
        // written to PlayerPrefs.
        if (AppGlobal.self.postGame == 0 && AppGlobal.self.FacebookPost == 0)
        {
            PlayerPrefs.SetInt("FacebookPostGame", 1);
            AppGlobal.self.postGame = 1;
            objectFacebookPostMessage.SetActive(true);
        }
        objectFacebookButton.SetActive(true);
    }

    IEnumerator TaskChangeLight()
    {
        // Fades toward 0.1 over 0.25 seconds, holds for 1.75 seconds, then fades back toward 0.6;
        // the dim spans the 2 seconds the result window is shown.
        float dwell = 0.25f;
        float oldtime = ObleNix.Util.time();

        for (; ; )
        {
            float diff = ObleNix.Util.time() - oldtime;
            float rate = ObleNix.Util.getCos(Mathf.Clamp(diff / dwell, 0.0f, 1.0f));

            // Each frame lerps from the current intensity; the loop ends only after a pass with
            // the clamped fraction at 1.
            bgLight.intensity = Mathf.Lerp(bgLight.intensity, 0.1f, rate);
            if (diff > dwell)
            {
                break;
            }
            yield return null;
        }

        yield return new WaitForSeconds(1.75f);

        dwell = 0.25f;
        oldtime = ObleNix.Util.time();

        for (; ; )
        {
            float diff = ObleNix.Util.time() - oldtime;
            float rate = ObleNix.Util.getCos(Mathf.Clamp(diff / dwell, 0.0f, 1.0f));

            bgLight.intensity = Mathf.Lerp(bgLight.intensity, 0.6f, rate);
            if (diff > dwell)
            {
                break;
            }
            yield return null;
        }

        // Pins the light at exactly 0.6, whatever the last lerp left.
        bgLight.intensity = 0.6f;
    }
}
