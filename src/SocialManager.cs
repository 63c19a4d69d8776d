/// <summary>
/// The player's sign-in on each social platform. This platform has no Game Center.
/// </summary>
public class SocialManager : AutoSingleton<SocialManager>
{
	public bool IsLoggedIn(SocialPlatform platform)
	{
		switch (platform)
		{
		case SocialPlatform.facebook:
			return AutoSingleton<GameFacebookManager>.Instance.IsLoggedIn();
		case SocialPlatform.all:
			return IsLoggedIn(SocialPlatform.facebook) && IsLoggedIn(SocialPlatform.gameCenter);
		default:
			return false;
		}
	}

	public void Logout(SocialPlatform platform)
	{
		if (platform == SocialPlatform.facebook || platform == SocialPlatform.all)
		{
			AutoSingleton<GameFacebookManager>.Instance.Logout();
		}
	}

	public string GetFacebookID()
	{
		return AutoSingleton<GameFacebookManager>.Instance.GetUserID();
	}
}
