// Stand-in for Stan's Assets' FacebookUserGameInfo (a Facebook user and their game score): id, name, score and
// rank; there is no picture service, so the profile picture is a blank texture of the asked size, made once.
using System.Collections.Generic;
using System.Text.Json.Serialization;
using UnityEngine;

public class FacebookUserGameInfo
{
	public string id;
	public string first_name;
	public int score;
	[JsonIgnore]
	public int rank;

	Dictionary<FacebookProfileImageSize, Texture2D> images = new Dictionary<FacebookProfileImageSize, Texture2D>();

	public Texture2D GetProfileImage(FacebookProfileImageSize size)
	{
		Texture2D image;
		if (!images.TryGetValue(size, out image))
		{
			int px = size == FacebookProfileImageSize.large ? 200 : size == FacebookProfileImageSize.normal ? 100 : 50;
			image = new Texture2D(px, px, TextureFormat.RGB24, false);
			image.name = id + "_" + size;
			images[size] = image;
		}
		return image;
	}
}
