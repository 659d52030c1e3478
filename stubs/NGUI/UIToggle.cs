// Stand-in for NGUI's UIToggle (UI toolkit): an on/off value that starts as startsActive unless set first;
// a tap flips it, and a change fires onChange while the toggle is enabled and active.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mValue;
	bool assigned;

	public bool value
	{
		get { return mValue; }
		set
		{
			assigned = true;
			if (mValue == value)
				return;
			mValue = value;
			if (enabled && gameObject.activeInHierarchy)
				EventDelegate.Execute(onChange);
		}
	}

	void Start()
	{
		if (!assigned)
			value = startsActive;
	}

	void OnClick()
	{
		if (enabled)
			value = !value;
	}
}
