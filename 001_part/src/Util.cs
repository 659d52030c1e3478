/*
 * ObleNix's timing helpers for eased fades: time() is the game clock in seconds, and getCos(t) turns
 * progress t in 0..1 into a cosine ease from 0 to 1.
 */
using UnityEngine;

namespace ObleNix
{
	public static class Util
	{
		public static float time()
		{
			return Time.time;
		}

		public static float getCos(float t)
		{
			return (1.0f - Mathf.Cos(t * Mathf.PI)) * 0.5f;
		}
	}
}
