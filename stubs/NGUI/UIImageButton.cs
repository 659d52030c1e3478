// Stand-in for NGUI's UIImageButton (UI toolkit): a sprite button; keeps whether it takes taps.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
	public bool isEnabled = true;
}
