// Stand-in for a post on the Facebook wall: SPFacebookGame.PostImage keeps one for each post made.
public class FacebookPost
{
}
