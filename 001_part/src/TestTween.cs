/*
 * Flips the attached position tween between forward and reverse play every second, so the object
 * moves back and forth.
 */
using UnityEngine;

public class TestTween : MonoBehaviour {

    float lastToggleTime;
    float checkTime = 1.0f;

    bool isMove;

    void Start () {}
	
	// Update is called once per frame
	void Update ()
    {
        // lastToggleTime starts at 0, so the first toggle comes after the first second.
        if(Time.time - lastToggleTime > checkTime)
        {
            lastToggleTime = Time.time;
            if(isMove)
            {
                isMove = false;
                GetComponent<TweenPosition>().PlayReverse();
            }
            else
            {
                isMove = true;
                GetComponent<TweenPosition>().PlayForward();
            }
        }
	}
}
