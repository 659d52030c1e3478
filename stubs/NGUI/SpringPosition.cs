// Stand-in for NGUI's SpringPosition (UI toolkit): springs transform.localPosition towards `target` each frame
// (faster with higher strength) and stops once there.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	void Update()
	{
		float t = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
		Vector3 pos = transform.localPosition;
		pos += (target - pos) * t;
		if ((target - pos).sqrMagnitude < 0.0001f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}
}
