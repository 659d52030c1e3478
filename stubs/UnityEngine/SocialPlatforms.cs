namespace UnityEngine.SocialPlatforms
{
	// Stand-in for the Unity engine (host program, not rebuilt): the social API's namespace.
	public enum TimeScope { Today, Week, AllTime }
}
