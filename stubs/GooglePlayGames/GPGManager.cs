// Stand-in for the Google Play Games plug-in's events. Both pass the player's id.
using System;

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> userSignedOutEvent;

	internal static void OnAuthenticationSucceeded(string playerId)
	{
		if (authenticationSucceededEvent != null)
		{
			authenticationSucceededEvent(playerId);
		}
	}

	internal static void OnUserSignedOut(string playerId)
	{
		if (userSignedOutEvent != null)
		{
			userSignedOutEvent(playerId);
		}
	}
}
