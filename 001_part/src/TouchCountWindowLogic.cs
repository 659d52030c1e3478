/*
 * A pop-up counter for taps. Each ProcessTouch moves the window to a random spot at scale 2, adds
 * one to the global touch count and plays a tap sound. Update shrinks it back toward scale 1 and
 * deactivates it 0.5 seconds after the last touch.
 */
using UnityEngine;

public class TouchCountWindowLogic : MonoBehaviour
{
	public UILabel	labelCount;

    public SoundLogic	soundLogic;

    float   lastTime;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        // About a sixth of the gap closes per frame at 60 fps, so 2 becomes about 1.83.
        transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, Time.deltaTime * 10f);

        if (Time.time - lastTime > 0.5f)
        {
            gameObject.SetActive(false);
        }
	}

    public void ProcessTouch()
    {
        // Random.Range with int bounds excludes the maximum: x runs from -150 to 149, and y from
        // -100 to 199.
        int x = Random.Range(-150, 150);
        int y = Random.Range(-100, 200);

        transform.localPosition = new Vector3(x, y);
        transform.localScale = new Vector3(2f, 2f, 1f);

        AppGlobal.self.eventTouchCount++;
        labelCount.text = AppGlobal.self.eventTouchCount.ToString();

        soundLogic.Play(SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.TAP);

        lastTime = Time.time;
    }
}
