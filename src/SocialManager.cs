/// <summary>
/// The player's sign-in on each social platform. This platform has no Game Center.
/// </summary>
public class SocialManager : AutoSingleton<SocialManager>
{
	/// <summary>
	/// Only facebook and googlePlay are looked up directly; gameCenter, like any value without a
	/// case, returns false.
	/// </summary>
	public bool IsLoggedIn(SocialPlatform platform)
	{
		switch (platform)
		{
		case SocialPlatform.facebook:
			return AutoSingleton<GameFacebookManager>.Instance.IsLoggedIn();
		case SocialPlatform.googlePlay:
			return PlayGameServices.isSignedIn();
		case SocialPlatform.all:
			return IsLoggedIn(SocialPlatform.facebook) && IsLoggedIn(SocialPlatform.gameCenter);
		default:
			return false;
		}
	}

	/// <summary>
	/// The two checks are independent, so all signs out of Facebook and then Google Play, and
	/// gameCenter signs out of nothing.
	/// </summary>
	public void Logout(SocialPlatform platform)
	{
		if (platform == SocialPlatform.facebook || platform == SocialPlatform.all)
		{
			AutoSingleton<GameFacebookManager>.Instance.Logout();
		}
		if (platform == SocialPlatform.googlePlay || platform == SocialPlatform.all)
		{
			PlayGameServices.signOut();
		}
	}

	/// <summary>
	/// IsLoggedIn later reads the sign-in result through PlayGameServices.isSignedIn.
	/// </summary>
	public void AuthenticateGooglePlay()
	{
		PlayGameServices.authenticate();
	}

	public string GetFacebookID()
	{
		return AutoSingleton<GameFacebookManager>.Instance.GetUserID();
	}

	public string GetGooglePlayID()
	{
		return PlayGameServices.getLocalPlayerId();
	}

	/// <summary>
	/// Only the signed-in player's name is known; empty for any other id.
	/// </summary>
	public string GooglePlayPlayerAlias(string id)
	{
		// A null or empty id gives an empty name, even when the signed-in player's id is also
		// empty.
		return !string.IsNullOrEmpty(id) && id == GetGooglePlayID() ? PlayGameServices.getLocalPlayerName() : string.Empty;
	}

	public string GetGameCenterID()
	{
		// Game Center ids and aliases are always empty here, whatever id is passed in.
		return string.Empty;
	}

	public string GameCenterPlayerAlias(string id)
	{
		return string.Empty;
	}

	public static void ShowAlertOnNoInternet()
	{
		// Returns nothing, so callers cannot tell whether the alert was shown.
		if (!Device.CheckInternetConnection())
		{
			NativeAlert.Show("txt_noInternetTitle", "txt_noInternetMsg", "txt_ok");
		}
	}
}
