/// <summary>
/// Whether the player's progress can go to and come from the cloud now.
/// </summary>
public static class GameCloud
{
	public static bool CanUseCloud()
	{
		return Device.CheckInternetConnection() && AutoSingleton<BackendManager>.Instance.ArePlayerCredentialsValid();
	}
}
