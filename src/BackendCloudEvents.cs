using System;

public static class BackendCloudEvents
{
	public static event Action GameLoadedFromCloudEvent;
	public static event Action<string> CloudMultipleIdentitiesResolvedEvent;

	public static void OnGameLoadedFromCloud()
	{
		if (GameLoadedFromCloudEvent != null)
		{
			GameLoadedFromCloudEvent();
		}
	}

	/// <summary>
	/// The player chose which of their cloud profiles to play: rid.
	/// </summary>
	public static void OnCloudMultipleIdentitiesResolved(string rid)
	{
		if (CloudMultipleIdentitiesResolvedEvent != null)
		{
			CloudMultipleIdentitiesResolvedEvent(rid);
		}
	}
}
