// Stand-in for Stan's Assets' FacebookUserGameInfo (a Facebook user and their game score): id, name, score and
// rank; there is no picture service, so the profile picture is a blank texture, made once.
using System.Text.Json.Serialization;
using UnityEngine;

public class FacebookUserGameInfo
{
	public string id;
	public string first_name;
	public int score;
	[JsonIgnore]
	public int rank;

	Texture2D image;

	public Texture2D GetProfileImage(FacebookProfileImageSize size)
	{
		if (image == null)
			image = new Texture2D(50, 50, TextureFormat.RGB24, false);
		return image;
	}
}
