using System.Collections;
using UnityEngine;

/// <summary>
/// The player's settings, saved in PlayerPrefs as one JSON object.
/// </summary>
public class PersistenceManager : AutoSingleton<PersistenceManager>
{
	private const string SaveKey = "PersistenceManager";

	private Hashtable _settings;

	protected override void OnAwake()
	{
		Object.DontDestroyOnLoad(gameObject);

		_settings = PlayerPrefs.GetString(SaveKey, string.Empty).hashtableFromJson() ?? new Hashtable();

		base.OnAwake();
	}

	private void OnEnable()
	{
		BackendCloudEvents.GameLoadedFromCloudEvent += OnGameLoadedFromCloud;
	}

	private void OnDisable()
	{
		BackendCloudEvents.GameLoadedFromCloudEvent -= OnGameLoadedFromCloud;
	}

	/// <summary>
	/// A cloud load replaced the saved settings; the next Instance reads it again.
	/// </summary>
	private void OnGameLoadedFromCloud()
	{
		Destroy();
	}

	/// <summary>
	/// The location IDs the player took out of the random pick.
	/// </summary>
	public ArrayList RemovedLocations
	{
		get { return JsonUtil.ExtractArrayList(_settings, "RemovedLocations", new ArrayList()); }
		set { Set("RemovedLocations", value); }
	}

	public bool FacebookLikeRewardCollected
	{
		get { return _settings["FacebookLikeRewardCollected"] is bool && (bool)_settings["FacebookLikeRewardCollected"]; }
		set { Set("FacebookLikeRewardCollected", value); }
	}

	private void Set(string key, object value)
	{
		_settings[key] = value;
		PlayerPrefs.SetString(SaveKey, _settings.toJson());
	}
}
