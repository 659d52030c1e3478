/*
 * Animates a steering-wheel image. Setting ToRotationZ makes Update ease the rotation's z
 * component toward the target, then back toward 0 once within 0.01. EventIn freezes Update and
 * plays the position tween forward. EventOut does the reverse after 0.3 seconds. Pitin and Pitout
 * hide and show the parent panel by alpha.
 */
using UnityEngine;
using System.Collections;

public class SteeringWindowLogic : MonoBehaviour
{
    public static SteeringWindowLogic self;

    bool    isEvent;

    float   toRotationZ;

    public float ToRotationZ
    {
        set
        {
            // A new target restarts the swing, even if the wheel was easing back to 0.
            spinMax = false;
            toRotationZ = value;
        }
    }
    
    bool    spinMax;

    void Awake()
    {
        self = this;
    }

	// Use this for initialization
	void Start ()
    {
        isEvent = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (isEvent)
            return;

        Quaternion q = transform.localRotation;

        if (spinMax)
        {
            q.z = Mathf.Lerp(q.z, 0f, Time.deltaTime * 15f);
        }
        else
        {
            // toRotationZ is compared with the quaternion's z component, not an angle in degrees.
            // At 60 fps each frame closes about a quarter of the gap.
            q.z = Mathf.Lerp(q.z, toRotationZ, Time.deltaTime * 15f);
            if (Mathf.Abs(q.z - toRotationZ) < 0.01f)
                spinMax = true;
        }

        transform.localRotation = q;

	}

    public void Pitin()
    {
        transform.parent.GetComponent<UIPanel>().alpha = 0f;
    }

    public void Pitout()
    {
        transform.parent.GetComponent<UIPanel>().alpha = 1f;
    }

    public void EventIn()
    {
        isEvent = true;
        GetComponent<TweenPosition>().PlayForward();    // winddling에서 2번을 Play(true) 호출하면 이벤트가 날라감, 따라서 forward, reverse로 훈련된 에티메이션을 play
                                                        // 2번 실행이 아니라 해당 시점에서 다시 방향성을 반대로 하게함
    }

    IEnumerator TaskEventOutDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        // Update resumes only after the 0.3-second delay.
        isEvent = false;
        GetComponent<TweenPosition>().PlayReverse();
    }

    public void EventOut()
    {
        StartCoroutine("TaskEventOutDelay", 0.3f);
    }
}
