// Stand-in for NGUI's UIButton (UI toolkit): keeps whether the button takes taps, and the object whose
// colour it tweens (its own object unless the scene names another).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;

	GameObject mTweenTarget;

	public GameObject tweenTarget
	{
		get { return mTweenTarget != null ? mTweenTarget : gameObject; }
		set { mTweenTarget = value; }
	}
}
