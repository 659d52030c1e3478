// Stand-in for the Unity engine (host program, not rebuilt): the social API's namespace, which
// RunMainLogic names; nothing in it is called.
namespace UnityEngine.SocialPlatforms
{
}
