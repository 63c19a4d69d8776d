using UnityEngine;

/// <summary>
/// The credentials of the cloud profile that this device plays, kept in PlayerPrefs.
/// </summary>
public class BackendCredentialsManager : AutoSingleton<BackendCredentialsManager>
{
	private const string SaveKey = "BackendCredentials";

	public Credentials GetCurrentCredentials()
	{
		return Credentials.FromJsonData(PlayerPrefs.GetString(SaveKey, string.Empty).hashtableFromJson());
	}

	public void SetCurrentCredentials(Credentials credentials)
	{
		PlayerPrefs.SetString(SaveKey, credentials.ToJsonData().toJson());
	}
}
