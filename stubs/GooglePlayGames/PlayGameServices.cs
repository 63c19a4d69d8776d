// Stand-in for the Google Play Games plug-in's calls, with no network: authenticate signs the
// player in at once as a local player (id 200000, named after the machine's user). The
// achievements and leaderboards screens are the platform's own; here they only say so.
using System;

public static class PlayGameServices
{
	public const string LocalPlayerId = "200000";

	private static bool _signedIn;

	public static void authenticate()
	{
		_signedIn = true;
		GPGManager.OnAuthenticationSucceeded(LocalPlayerId);
	}

	public static bool isSignedIn()
	{
		return _signedIn;
	}

	public static void signOut()
	{
		if (_signedIn)
		{
			_signedIn = false;
			GPGManager.OnUserSignedOut(LocalPlayerId);
		}
	}

	public static string getLocalPlayerId()
	{
		return _signedIn ? LocalPlayerId : string.Empty;
	}

	public static string getLocalPlayerName()
	{
		return _signedIn ? Environment.UserName : string.Empty;
	}

	public static void showAchievements()
	{
		Console.WriteLine("Google Play Games: the achievements screen.");
	}

	public static void showLeaderboards()
	{
		Console.WriteLine("Google Play Games: the leaderboards screen.");
	}
}
