/*
 * Plays a window's open animation forward (opening) or backward (closing). The index picks the clip
 * from clipNames; the animation is the target's, or this object's own when no target is set.
 */
using UnityEngine;

public class DallatraUIButtonPlayAnimation : MonoBehaviour
{
	public Animation target;
	public string[] clipNames = new string[0];

	public void PlayForward(int index)
	{
		Play(index, 1.0f);
	}

	public void PlayReverse(int index)
	{
		Play(index, -1.0f);
	}

	void Play(int index, float speed)
	{
		Animation animation = target != null ? target : GetComponent<Animation>();
		if (animation == null || index < 0 || index >= clipNames.Length) return;

		string clip = clipNames[index];
		AnimationState state = animation[clip];
		if (state != null)
		{
			state.speed = speed;
			// Backward play starts from the clip's last frame.
			state.normalizedTime = speed < 0.0f ? 1.0f : 0.0f;
		}
		animation.Play(clip);
	}
}
