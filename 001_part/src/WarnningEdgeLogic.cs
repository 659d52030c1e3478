/*
 * Blinks four edge sprites together. ActiveWarnning starts a coroutine that eases alpha between 1
 * and 0 for blinkDuration seconds, then sets all four to 0. The enable flag stops a second start
 * while set. DisableWarnning only clears the flag, so a running blink still plays out and another
 * can start.
 */
using UnityEngine;

using System.Collections;

// 가장자리 노란색/빨간색 빨강색 나왔다 들어갔다 하는 로직
public class WarnningEdgeLogic : MonoBehaviour
{
    public static WarnningEdgeLogic self;

    public UISprite spriteT;
    public UISprite spriteB;
    public UISprite spriteL;
    public UISprite spriteR;

    float   activeTime;
    bool    enable;

    float   blinkDuration = 2f;
    float   alpha = 1f;

    bool    showUP = true;

    void Awake()
    {
        self = this;
    }

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void ActiveWarnning()
    {
        if (enable)
            return;

        // TaskWarnning reads activeTime through self as well, and measures the 2-second window
        // from here.
        self.activeTime = Time.time;
        alpha = 1f;

        enable = true;
        showUP = true;

        StartCoroutine("TaskWarnning");
    }

    public void DisableWarnning()
    {
        enable = false;
    }

    IEnumerator TaskWarnning()
    {
        while (Time.time - self.activeTime < self.blinkDuration)
        {
            if (showUP)
            {
                // alpha starts at 1, so the first step flips showUP at once. The sprites open
                // fully visible and first fade out.
                alpha = Mathf.Lerp(alpha, 1f, Time.deltaTime * 10f);

                if (alpha > 0.99f)
                    showUP = false;
            }
            else
            {
                // Fading stops near 0.01, then showUP turns and alpha eases back up.
                alpha = Mathf.Lerp(alpha, 0f, Time.deltaTime * 10f);

                if (alpha < 0.01f)
                    showUP = true;
            }

            spriteT.alpha = alpha;
            spriteB.alpha = alpha;
            spriteL.alpha = alpha;
            spriteR.alpha = alpha;

            // Each step waits at least 0.01 seconds, so in practice alpha changes about once a
            // frame.
            yield return new WaitForSeconds(0.01f);
        }
        
        // All four sprites end hidden after the window, whether or not DisableWarnning was called.
        spriteT.alpha = 0f;
        spriteB.alpha = 0f;
        spriteL.alpha = 0f;
        spriteR.alpha = 0f;
    }
}
