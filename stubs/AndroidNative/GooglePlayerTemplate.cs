// Stand-in for Stan's Assets Android Native's GooglePlayerTemplate: a Google Play player's profile.
using UnityEngine;

public class GooglePlayerTemplate
{
	public string playerId;
	public string name;
	public Texture2D icon;

	public GooglePlayerTemplate(string playerId, string name)
	{
		this.playerId = playerId;
		this.name = name;
		icon = new Texture2D(96, 96, TextureFormat.RGB24, false);
	}
}
