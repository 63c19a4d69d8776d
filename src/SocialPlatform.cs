public enum SocialPlatform
{
	none,
	all,
	facebook,
	gameCenter,
	googlePlay
}
