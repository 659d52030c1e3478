// Stand-in for NGUI's UIButton (UI toolkit): keeps whether the button takes taps, and the object whose
// colour it tweens (its own object); a tap runs the onClick list the scene wires, while the button is
// enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public GameObject tweenTarget
	{
		get { return gameObject; }
	}

	void OnClick()
	{
		if (isEnabled)
			EventDelegate.Execute(onClick);
	}
}
