/*
 * A HUD mark that pops when something is added to it (the booster mark when a wing is picked up): it
 * jumps to popScale times its size and eases back.
 */
using UnityEngine;

public class HudBTMLogic : MonoBehaviour
{
	public float popScale = 1.5f;
	public float easeSpeed = 8.0f;

	Vector3 baseScale;
	bool popped;

	void Awake()
	{
		baseScale = transform.localScale;
	}

	public void Add()
	{
		transform.localScale = baseScale * popScale;
		popped = true;
	}

	void Update()
	{
		if (!popped) return;

		transform.localScale = Vector3.Lerp(transform.localScale, baseScale, Time.deltaTime * easeSpeed);
		if ((transform.localScale - baseScale).sqrMagnitude < 0.0001f)
		{
			transform.localScale = baseScale;
			popped = false;
		}
	}
}
