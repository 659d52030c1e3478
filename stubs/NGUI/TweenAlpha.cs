// Stand-in for NGUI's TweenAlpha (UI toolkit): tweens the alpha of the widget (or else the panel) on its
// object from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float factor)
	{
		float alpha = from + (to - from) * factor;
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
		{
			widget.alpha = alpha;
			return;
		}
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
			panel.alpha = alpha;
	}
}
