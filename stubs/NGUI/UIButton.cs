// Stand-in for NGUI's UIButton (UI toolkit): keeps whether the button takes taps, and the object whose
// colour it tweens (its own object unless the scene names another); a tap runs the onClick methods the
// scene wires.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	GameObject mTweenTarget;

	public GameObject tweenTarget
	{
		get { return mTweenTarget != null ? mTweenTarget : gameObject; }
		set { mTweenTarget = value; }
	}

	void OnClick()
	{
		if (isEnabled)
			EventDelegate.Execute(onClick);
	}
}
