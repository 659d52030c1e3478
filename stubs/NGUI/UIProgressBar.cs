// Stand-in for NGUI's UIProgressBar (UI toolkit): a 0..1 value, snapped to numberOfSteps when that is above 1;
// a change fires onChange while the bar is enabled and active.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	float mValue = 1f;

	public float value
	{
		get
		{
			if (numberOfSteps > 1)
				return (float)System.Math.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set
		{
			float before = this.value;
			mValue = Mathf.Clamp01(value);
			if (this.value != before && enabled && gameObject.activeInHierarchy)
				EventDelegate.Execute(onChange);
		}
	}
}
