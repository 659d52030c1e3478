// Stand-in for NGUI's UITexture (UI toolkit): keeps the texture the game shows.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
