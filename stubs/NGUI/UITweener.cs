// Stand-in for NGUI's UITweener (UI toolkit): moves a 0..1 factor over `duration` seconds of Time.deltaTime
// while enabled; Once stops at the end and fires onFinished, Loop wraps, PingPong bounces for ever.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor;
	float direction = 1f;

	protected abstract void Sample(float factor);

	void Update()
	{
		factor += (duration > 0f ? Time.deltaTime / duration : 1f) * direction;

		if (style == Style.Loop)
		{
			factor -= (float)System.Math.Floor(factor);
		}
		else if (style == Style.PingPong)
		{
			while (factor > 1f || factor < 0f)
			{
				factor = factor > 1f ? 2f - factor : -factor;
				direction = -direction;
			}
		}
		else if ((direction > 0f && factor >= 1f) || (direction < 0f && factor <= 0f))
		{
			factor = direction > 0f ? 1f : 0f;
			Sample(factor);
			enabled = false;
			EventDelegate.Execute(onFinished);
			return;
		}
		Sample(factor);
	}

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	// Back to the start of the current direction, applied at once.
	public void Reset()
	{
		factor = direction > 0f ? 0f : 1f;
		Sample(factor);
	}
}
