// Stand-in for NGUI's UIPanel (UI toolkit): keeps the alpha the panel applies to everything under it.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}
