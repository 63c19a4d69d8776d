using System;

/// <summary>
/// Asks the game's backend for its config snapshot.
/// </summary>
public class BackendConfigApiClient
{
	private static BackendConfigApiClient _instance;

	public static BackendConfigApiClient Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new BackendConfigApiClient();
			}
			return _instance;
		}
	}

	/// <summary>
	/// An answer that is not a JSON object goes to onError when one is given.
	/// </summary>
	public void GetConfigSnapshot(Action<ConfigSnapshot> onSuccess, Action<string> onError)
	{
		string response = BackendServer.Instance.GetConfigSnapshot();
		System.Collections.Hashtable data = response.hashtableFromJson();
		if (data == null)
		{
			if (onError != null)
			{
				onError(response);
			}
			return;
		}

		onSuccess(ConfigSnapshot.FromJsonData(data));
	}
}
