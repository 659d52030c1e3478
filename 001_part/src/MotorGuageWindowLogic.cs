/*
 * Tracks the car's motor level during a run and mirrors it on a slider. Start sizes the maximum
 * from the motor stat plus a BallonStats percentage and takes the tick length from
 * motorConsumeTime. While the state is START, Update drains the level on that tick, and at 30% or
 * less it pulses a warning sprite and raises warning panel 1. Gains, pit-in charges, hits and
 * refills come from other scripts through the public methods. At zero, battle mode only slows the
 * car, while other modes call GamePreOver.
 */
using UnityEngine;
using System.Collections;

public class MotorGuageWindowLogic : MonoBehaviour {
    public static MotorGuageWindowLogic    self;
    public UISlider     slider;

    /// <summary>
    /// Drain clock. It is advanced by consumeTime per tick rather than set to now, so ticks missed
    /// in a long frame are caught up one per frame.
    /// </summary>
    float               lastTime;
    float               guageValue;
    public UISprite     spriteWarnning;
    /// <summary>
    /// Mirrors whether warning panel 1 is on, so the manager is called only when the state should
    /// change.
    /// </summary>
    bool                activeWarnning;

    float consumeTime       = 0.1f;
    float maxGuageValue     = 100.0f;

    /// <summary>
    /// Warning pulse state: current opacity, and whether it is fading in (true) or out.
    /// </summary>
    float alpha = 1.0f;
    bool showUP = true;

    void    Awake()
    {
        self    = this;
    }

	// Use this for initialization
	void Start () {
        maxGuageValue   = AppGlobal.self.GetCarMotor();
        // Bonus example: a motor stat of 80 with a BallonStats entry of 25 gives 80 + 80*25/100 =
        // 100.
        if(BallonStats.ballonStats[AppGlobal.self.myCarID, 1] > 0)
            maxGuageValue   += maxGuageValue * (float)BallonStats.ballonStats[AppGlobal.self.myCarID, 1] / (float)100;

        guageValue      = maxGuageValue;

        lastTime        = Time.time;

        spriteWarnning.alpha    = 0.0f;
        showUP  = true;

        consumeTime     = AppGlobal.self.motorConsumeTime;
	}

    /// <summary>
    /// Unlike Start, no BallonStats bonus is added here, and the gauge is refilled to the new max.
    /// </summary>
    public void    SetGuageForMaximum(int index, int grade)
    {
        // Takes its max from the motor stat lookup for the given car and grade.
        maxGuageValue   = AppGlobal.self.GetCarMotor(index, grade);
        guageValue      = maxGuageValue;
    }
	
	// Update is called once per frame
	void Update () {
        // One drain per frame at most. After a 0.25s frame with a 0.1s tick, the following frames
        // keep draining until lastTime catches up.
        if(RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.START && 
           Time.time - lastTime >= consumeTime)
        {
            DecreaseGuageAuto();            
            lastTime    += consumeTime;
        }
        else if(RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.PITIN ||
                RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.EVENT)
        {
            // During pit-in or an event, the clock is pinned to now, so no backlog builds up.
            lastTime    = Time.time;
        }

        // At 30% or less, alpha eases toward 1 until past 0.99, then toward 0 until below 0.01,
        // and repeats.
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
            // Above 30% the sprite is hidden and showUP reset, so the next pulse starts by fading
            // in.
            spriteWarnning.alpha    = 0.0f;

            showUP  = true;
        }

        // Because the flag takes the manager's return value, a refused activation is retried next
        // frame, and the flag clears only when deactivation succeeds.
        if(!activeWarnning && guageValue/maxGuageValue <= 0.3f)
            activeWarnning  = WarnningPanelManagerLogic.self.ActiveWarnning(1);
        else if(activeWarnning && guageValue/maxGuageValue > 0.3f)
            activeWarnning  = !WarnningPanelManagerLogic.self.DeactiveWarnning(1);

        // Eases any scale change back to 1 at a frame-rate-dependent pace.
        transform.localScale  = Vector3.Lerp(transform.localScale, Vector3.one, Time.deltaTime*10.0f);
    }

    public void    IncreaseGuage()
    {
        // No effect when the gauge is already full or the state is not START.
        if(guageValue >= maxGuageValue ||
           RunMainLogic.self.GameState != RunMainLogic.GAMESTATE.START)
            return;

        // Battle adds a flat 4, and other modes add 2 + runLevel/10, e.g. runLevel 5 gives 2.5.
        if(RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.BATTLE)
            guageValue  += 4.0f;
        else
            guageValue  += 2.0f + RunMainLogic.self.runLevel/10.0f;

        if(guageValue > maxGuageValue)
            guageValue  = maxGuageValue;

        slider.value  = guageValue/maxGuageValue;

        // In battle, a gain restores SlowValue to 1 after an empty gauge set it to 0.5.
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
        // Target is the level plus 30% of max plus value times max, capped at max: max 80, level
        // 10, value 0.5 gives 10+24+40 = 74.
        float   chargeMax   = guageValue + maxGuageValue * 0.3f + maxGuageValue * value;
        if(chargeMax > maxGuageValue)
            chargeMax   = maxGuageValue;

        while(true)
        {
            // Eases toward the target and snaps to it once within 0.1, ending the coroutine.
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

        // Hits are not reduced by boost here: each removes 10 + 2*runLevel, so runLevel 5 removes
        // 20.
        guageValue -= 10.0f + RunMainLogic.self.runLevel*2;
        // At zero the level clamps to 0. Battle sets SlowValue to 0.5, and other modes call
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

        // Per-tick drain: battle takes 0.031; other modes take 0.03 + 0.01*runLevel, so runLevel 4
        // drains 0.07 per tick, 0.7 per second at a 0.1s tick.
        if(RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.BATTLE)
            guageValue  -= 0.031f;
        else
            guageValue  -= 0.03f + (float)RunMainLogic.self.runLevel * 0.01f;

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
    /// Raises the slider by 0.05 over 20 frames, 1.0 in total, then restarts the drain clock so the
    /// fill animation is not charged.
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
