/*
 * Tracks the car's battery level during a run and mirrors it on a slider. Start sizes the maximum
 * from the car's battery stat plus a BallonStats percentage. While the game state is START, Update
 * drains the level on a fixed time tick, and at 30% or less it blinks a warning sprite and raises
 * warning panel 2. Other scripts add charge through IncreaseGuage and ChargeByPitin, take hits
 * through DecreaseGuage, and refill the gauge through ContinuePlay. At zero, battle mode only
 * slows the car, while other modes call GamePreOver.
 */
using UnityEngine;
using System.Collections;

public class BatteryGuageWindowLogic : MonoBehaviour {
    public static BatteryGuageWindowLogic    self;
    public UISlider     slider;

    /// <summary>
    /// Clock for the drain tick. Update advances it by consumeTime per tick instead of resetting
    /// it, so ticks missed during a long frame are paid back one per frame.
    /// </summary>
    float               lastTime;
    float               guageValue;
    public UISprite     spriteWarnning;
    /// <summary>
    /// Whether warning panel 2 is on, as reported by WarnningPanelManagerLogic, so the manager is
    /// only called when the state should change.
    /// </summary>
    bool                activeWarnning;

    float consumeTime       = 0.1f;
    float maxGuageValue     = 100.0f;

    /// <summary>
    /// Blink state for the warning sprite: alpha is the current opacity and showUP says whether it
    /// is fading in (true) or out.
    /// </summary>
    float alpha = 1.0f;
    bool showUP = true;

    void    Awake()
    {
        self    = this;
    }

	// Use this for initialization
	void Start () {
        maxGuageValue   = AppGlobal.self.GetCarBattery();
        // Bonus example: a battery stat of 100 with a BallonStats entry of 20 gives 100 +
        // 100*20/100 = 120.
        if(BallonStats.ballonStats[AppGlobal.self.myCarID, 0] > 0)
            maxGuageValue   += maxGuageValue * (float)BallonStats.ballonStats[AppGlobal.self.myCarID, 0] / (float)100;

        guageValue      = maxGuageValue;

        lastTime        = Time.time;

        spriteWarnning.alpha    = 0.0f;
        showUP  = true;

        consumeTime     = AppGlobal.self.batteryConsumeTime;
	}

    /// <summary>
    /// Replaces the max with the stat for the given car and grade, without the BallonStats bonus
    /// that Start adds, and refills the gauge to it.
    /// </summary>
    public void    SetGuageForMaximum(int index, int grade)
    {
        maxGuageValue   = AppGlobal.self.GetCarBattery(index, grade);
        guageValue      = maxGuageValue;
    }
	
	// Update is called once per frame
	void Update () {
        // At most one drain per frame. With consumeTime 0.1 and a 0.35s frame, lastTime falls
        // behind, and the next frames each drain once until it catches up.
        if(RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.START &&
           Time.time - lastTime >= consumeTime)
        {
            DecreaseGuageAuto();            
            lastTime    += consumeTime;
        }
        else if(RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.PITIN ||
                RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.EVENT)
        {
            // Pinning the clock to now during pit-in or an event keeps a backlog from building, so
            // draining resumes fresh afterwards.
            lastTime    = Time.time;
        }

        // At 30% or less the sprite pulses: alpha eases toward 1, flips direction past 0.99, eases
        // toward 0, then flips again below 0.01.
        if(guageValue/maxGuageValue <= 0.3f)
        {
            if(showUP)
            {
                // Lerp with deltaTime*10 closes a share of the gap each frame, about 17% at 60
                // fps, so the pulse speed follows the frame time.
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
            // Above the threshold the sprite is hidden and showUP reset, so the next pulse begins
            // by fading in from the last alpha.
            spriteWarnning.alpha    = 0.0f;

            showUP  = true;
        }

        // activeWarnning takes the manager's return value, so a refused activation is retried next
        // frame, and the flag clears only when DeactiveWarnning returns true.
        if(!activeWarnning && guageValue/maxGuageValue <= 0.3f)
            activeWarnning  = WarnningPanelManagerLogic.self.ActiveWarnning(2);
        else if(activeWarnning && guageValue/maxGuageValue > 0.3f)
            activeWarnning  = !WarnningPanelManagerLogic.self.DeactiveWarnning(2);

        transform.localScale  = Vector3.Lerp(transform.localScale, Vector3.one, Time.deltaTime*10.0f);
    }

    public void    IncreaseGuage()
    {
        // Ignored when the gauge is already full or the state is not START.
        if(guageValue >= maxGuageValue ||
           RunMainLogic.self.GameState != RunMainLogic.GAMESTATE.START)
            return;

        // Battle adds a flat 2, and other modes add 1 + runLevel/10, e.g. runLevel 5 gives 1.5.
        if(RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.BATTLE)
            guageValue  += 2.0f;
        else
            guageValue  += 1.0f + RunMainLogic.self.runLevel/10.0f;

        if(guageValue > maxGuageValue)
            guageValue  = maxGuageValue;

        slider.value  = guageValue/maxGuageValue;

        // In battle, a gain also restores SlowValue to 1, undoing the 0.5 set when the gauge ran
        // dry.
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
        // Target is the current level plus 30% of max plus value times max, capped at max: max
        // 100, level 40, value 0.2 gives 40+30+20 = 90.
        float   chargeMax   = guageValue + maxGuageValue * 0.3f + maxGuageValue * value;
        if(chargeMax > maxGuageValue)
            chargeMax   = maxGuageValue;

        while(true)
        {
            // Eases toward the target each frame and snaps to it once within 0.1, which ends the
            // coroutine. A target already reached ends it on the first frame.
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

        float   hitMultiplier    = 1.0f;
        // A positive boostStep shrinks the hit: boostStep 2 gives a multiplier of 1 - (0.2 + 0.2)
        // = 0.6.
        if(RunMainLogic.self.boostStep > 0)
        {
            hitMultiplier    -= (0.2f + (float)RunMainLogic.self.boostStep / 10.0f);
        }

        // Hit size is 10 + 2*runLevel scaled by the multiplier, e.g. runLevel 5 with boostStep 2
        // removes 20*0.6 = 12.
        guageValue  -= (10.0f + (float)RunMainLogic.self.runLevel*2) * hitMultiplier;
        // Empty gauge: clamp to 0. Battle mode sets SlowValue to 0.5 instead of ending the run,
        // and other modes call GamePreOver.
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

        // Per-tick drain: battle takes a flat 0.025; other modes take 0.02 + 0.005*runLevel, so
        // runLevel 4 gives 0.04 per tick, 0.4 per second at a 0.1s tick.
        if(RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.BATTLE)
            guageValue  -= 0.025f;
        else
            guageValue  -= 0.02f + (float)RunMainLogic.self.runLevel * 0.005f;

        if(guageValue <= 0)
        {
            guageValue      = 0;
            slider.value    = 0;
            if(RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.BATTLE)
            {
                RunCarLogic.self.SlowValue  = 0.5f;
            }
            else
                RunMainLogic.self.GamePreOver();
        }
        else
        {
            slider.value    = guageValue / maxGuageValue;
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
    /// Adds 0.05 to the slider on each of 20 frames, 1.0 in total, without touching guageValue. It
    /// then resets the drain clock so the animation time is not drained.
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
