/*
 * Shakes its object (the camera's holder) around where it stood: every frame it is put at a random
 * offset of up to the intensity on each axis, and the intensity falls by decay, until it is spent and
 * the object is back at its place. DoShake(0.15, 0.01) shakes for 15 frames.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
	float intensity;
	float decay;
	Vector3 origin;
	bool shaking;

	public void DoShake(float intensity, float decay)
	{
		if (!shaking)
		{
			origin = transform.localPosition;
		}
		this.intensity = intensity;
		this.decay = decay;
		shaking = true;
	}

	void Update()
	{
		if (!shaking) return;

		if (intensity > 0.0f)
		{
			transform.localPosition = origin + new Vector3(Random.Range(-intensity, intensity), Random.Range(-intensity, intensity), Random.Range(-intensity, intensity));
			intensity -= decay;
		}
		else
		{
			transform.localPosition = origin;
			shaking = false;
		}
	}
}
