// Stand-in for NGUI's TweenColor (UI toolkit): tweens the colour of the widget on its object from `from` to
// `to`; Begin starts a tween from the current colour.
using UnityEngine;

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	Color value
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			return widget != null ? widget.color : Color.white;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
				widget.color = value;
		}
	}

	protected override void Sample(float factor)
	{
		value = Color.Lerp(from, to, factor);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = go.GetComponent<TweenColor>();
		if (tween == null)
			tween = go.AddComponent<TweenColor>();
		tween.from = tween.value;
		tween.to = color;
		tween.duration = duration;
		tween.style = Style.Once;
		tween.Play(true);
		tween.Reset();
		return tween;
	}
}
