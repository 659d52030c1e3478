// Stand-in for NGUI's UIWidget (UI toolkit): keeps the colour, alpha and width the game sets on a widget.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;

	public float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}
}
