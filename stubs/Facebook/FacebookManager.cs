// Stand-in for the Facebook SDK's events.
using System;

public static class FacebookManager
{
	public static event Action sessionOpenedEvent;

	internal static void OnSessionOpened()
	{
		if (sessionOpenedEvent != null)
		{
			sessionOpenedEvent();
		}
	}
}
