/*
 * Tracks tire wear during a run on a slider. Start takes the maximum from the tire stat plus the
 * BallonStats percentage in column 2 and takes the tick from tireConsumeTime. While the state is
 * START, Update drains the level on that tick, and at 30% or less it pulses a warning sprite and
 * raises warning panel 0. The gain and drain rates match the motor gauge; hits ignore boost. An
 * empty gauge slows the car in battle mode and calls GamePreOver otherwise.
 */
using UnityEngine;
using System.Collections;

public class TireGuageWindowLogic : MonoBehaviour {
    public static TireGuageWindowLogic    self;
    public UISlider     slider;

    /// <summary>
    /// Tick clock. Update adds consumeTime per tick instead of resetting it, so a long frame's
    /// missed ticks are drained on later frames, one each.
    /// </summary>
    float               lastTime;
    float               guageValue;
    public UISprite     spriteWarnning;
    /// <summary>
    /// Whether warning panel 0 is on. It is updated only from the manager's return values, so
    /// failed calls are retried.
    /// </summary>
    bool                activeWarnning;

    float consumeTime       = 0.1f;
    float maxGuageValue     = 100.0f;

    /// <summary>
    /// Warning pulse: opacity plus a flag for the fade-in (true) or fade-out direction.
    /// </summary>
    float alpha = 1.0f;
    bool showUP = true;

    void    Awake()
    {
        self    = this;
    }

	// Use this for initialization
	void Start () {
        maxGuageValue   = AppGlobal.self.GetCarTire();
        // Bonus example: a tire stat of 60 with a BallonStats entry of 50 gives 60 + 60*50/100 =
        // 90.
        if(BallonStats.ballonStats[AppGlobal.self.myCarID, 2] > 0)
            maxGuageValue   += maxGuageValue * (float)BallonStats.ballonStats[AppGlobal.self.myCarID, 2] / (float)100;

        guageValue      = maxGuageValue;

        lastTime        = Time.time;

        spriteWarnning.alpha    = 0.0f;
        showUP  = true;

        consumeTime     = AppGlobal.self.tireConsumeTime;
	}
    /// <summary>
    /// Refills the gauge to a max taken without the BallonStats bonus that Start applies.
    /// </summary>
    public void    SetGuageForMaximum(int index, int grade)
    {
        // Reads its max from the tire stat lookup for the given car and grade.
        maxGuageValue   = AppGlobal.self.GetCarTire(index, grade);
        guageValue      = maxGuageValue;
    }
	
	// Update is called once per frame
	void Update () {
        // Drains once per frame at most, when a full tick has passed since lastTime.
        if(RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.START &&
           Time.time - lastTime >= consumeTime)
        {
            DecreaseGuageAuto();            
            lastTime    += consumeTime;
        }
        else if(RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.PITIN ||
                RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.EVENT)
        {
            // Pit-in and events keep the clock at now, so draining does not jump when play
            // resumes.
            lastTime    = Time.time;
        }

        // At or below 30%, the opacity swings between 0.01 and 0.99 by easing toward 0 or 1 and
        // flipping at each end.
        if(guageValue/maxGuageValue <= 0.3f)
        {
            if(showUP)
            {
                alpha   = Mathf.Lerp(alpha, 1.0f, Time.deltaTime*10.0f);
                if(alpha > 0.99f)
                    showUP   = false;
            }
            else
            {
                alpha   = Mathf.Lerp(alpha, 0.0f, Time.deltaTime*10.0f);
                if(alpha < 0.01f)
                    showUP   = true;
            }
            spriteWarnning.alpha    = alpha;
        }
        else
        {
            // Above 30% the sprite is hidden, and the next pulse starts with a fade-in.
            spriteWarnning.alpha    = 0.0f;

            showUP  = true;
        }

        // activeWarnning changes only on success from the manager; otherwise the same call repeats
        // next frame.
        if(!activeWarnning && guageValue/maxGuageValue <= 0.3f)
            activeWarnning  = WarnningPanelManagerLogic.self.ActiveWarnning(0);
        else if(activeWarnning && guageValue/maxGuageValue > 0.3f)
            activeWarnning  = !WarnningPanelManagerLogic.self.DeactiveWarnning(0);

        transform.localScale  = Vector3.Lerp(transform.localScale, Vector3.one, Time.deltaTime*10.0f);
    }

    public void    IncreaseGuage()
    {
        // Does nothing when the gauge is already full or the state is not START.
        if(guageValue >= maxGuageValue ||
           RunMainLogic.self.GameState != RunMainLogic.GAMESTATE.START)
            return;

        // Battle adds 4, and other modes add 2 + runLevel/10, e.g. runLevel 10 gives 3.
        if(RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.BATTLE)
            guageValue  += 4.0f;
        else
            guageValue  += 2.0f + RunMainLogic.self.runLevel/10.0f;

        if(guageValue > maxGuageValue)
            guageValue  = maxGuageValue;

        slider.value  = guageValue/maxGuageValue;

        // A battle gain resets SlowValue to 1 after an empty gauge slowed the car.
        if(RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.BATTLE)
        {
            RunCarLogic.self.SlowValue  = 1.0f;
        }
    }

    public void ChargeByPitin(float value)
    {
        StartCoroutine("TaskChargeByPitin", value);
    }

    IEnumerator TaskChargeByPitin(float value)
    {
        // Capped target: max 50, level 20, value 0.1 gives 20 + 15 + 5 = 40.
        float   chargeMax   = guageValue + maxGuageValue * 0.3f + maxGuageValue * value;
        if(chargeMax > maxGuageValue)
            chargeMax   = maxGuageValue;

        while(true)
        {
            // Per-frame easing toward the target; within 0.1 it snaps there and the coroutine
            // ends.
            guageValue  = Mathf.Lerp(guageValue, chargeMax, Time.deltaTime*10.0f);
            slider.value  = guageValue / maxGuageValue;

            if(chargeMax - guageValue < 0.1f)
            {
                guageValue  = chargeMax;
                break;
            }

            yield return 0;
        }
    }

    public void DecreaseGuage()
    {
        if(AppGlobal.self.nodieForTest)
            return;
        
        // Each hit removes 10 + 2*runLevel, with no boost reduction, so runLevel 3 removes 16.
        guageValue -= 10.0f + RunMainLogic.self.runLevel*2;
        // An empty gauge clamps to 0. Battle halves SlowValue to 0.5; other modes call
        // GamePreOver.
        if(guageValue <= 0)
        {
            guageValue      = 0;
            slider.value     = 0;
            if(RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.BATTLE)
            {
                RunCarLogic.self.SlowValue  = 0.5f;
            }
            else
                RunMainLogic.self.GamePreOver();
        }
        else
        {
            slider.value     = guageValue / maxGuageValue;
        }
    }

    public void DecreaseGuageAuto()
    {
        if(AppGlobal.self.nodieForTest)
            return;

        // Per tick, battle drains 0.031 and other modes 0.03 + 0.01*runLevel, so runLevel 2 drains
        // 0.05.
        if(RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.BATTLE)
            guageValue  -= 0.031f;
        else
            guageValue  -= 0.03f + (float)RunMainLogic.self.runLevel * 0.01f;

        if(guageValue <= 0)
        {
            guageValue      = 0;
            slider.value     = 0;
            if(RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.BATTLE)
            {
                RunCarLogic.self.SlowValue  = 0.5f;
            }
            else
                RunMainLogic.self.GamePreOver();
        }
        else
        {
            slider.value     = guageValue / maxGuageValue;
        }
    }

    public void GameStart()
    {        
        StartCoroutine("TaskGuageCharge");
    }

    public void ContinuePlay()
    {
        guageValue  = maxGuageValue;
        slider.value = 1.0f;
    }

    /// <summary>
    /// Adds 1.0 to the slider in 20 frame steps of 0.05, then restarts the drain clock.
    /// </summary>
    IEnumerator TaskGuageCharge()
    {
        for(int i = 0; i < 100; i += 5)
        {
            slider.value  += 0.05f;
            yield return 0;
        }

        lastTime    = Time.time;
    }
}
