// Stand-in for NGUI's TweenRotation (UI toolkit): tweens transform.localRotation between two sets of Euler
// angles `from` and `to` (in degrees).
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localRotation = Quaternion.Euler(from + (to - from) * factor);
	}
}
