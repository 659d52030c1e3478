// Stand-in for a post on the Facebook wall: the message and the picture SPFacebookGame.PostImage was given.
using UnityEngine;

public class FacebookPost
{
	public readonly string message;
	public readonly Texture2D image;

	public FacebookPost(string message, Texture2D image)
	{
		this.message = message;
		this.image = image;
	}
}
