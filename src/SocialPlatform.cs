/// <summary>
/// The social platforms; all makes Logout sign out of both Facebook and Google Play.
/// </summary>
public enum SocialPlatform
{
	all,
	facebook,
	gameCenter,
	googlePlay
}
