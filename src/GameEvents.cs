using System;

public static class GameEvents
{
	public static event Action FriendsInvitedEvent;

	public static void OnFriendsInvited()
	{
		if (FriendsInvitedEvent != null)
		{
			FriendsInvitedEvent();
		}
	}
}
