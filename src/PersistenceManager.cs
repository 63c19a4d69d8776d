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

	/// <summary>
	/// 1 for on, 0 for off.
	/// </summary>
	public int SoundsVolume
	{
		get { return JsonUtil.ExtractInt(_settings, "SoundsVolume", 1); }
		set { Set("SoundsVolume", value); }
	}

	public int MusicVolume
	{
		get { return JsonUtil.ExtractInt(_settings, "MusicVolume", 1); }
		set { Set("MusicVolume", value); }
	}

	public bool UseNotifications
	{
		get { return GetBool("UseNotifications", true); }
		set { Set("UseNotifications", value); }
	}

	public bool UseInvertedControl
	{
		get { return GetBool("UseInvertedControl", false); }
		set { Set("UseInvertedControl", value); }
	}

	/// <summary>
	/// Whether runs are filmed for the player to share.
	/// </summary>
	public bool UseEveryPlay
	{
		get { return GetBool("UseEveryPlay", true); }
		set { Set("UseEveryPlay", value); }
	}

	public Language Language
	{
		get { return EnumUtil.Parse<Language>(JsonUtil.ExtractString(_settings, "Language", "english"), Language.english); }
		set { Set("Language", value.ToString()); }
	}

	public bool FacebookLikeRewardCollected
	{
		get { return GetBool("FacebookLikeRewardCollected", false); }
		set { Set("FacebookLikeRewardCollected", value); }
	}

	private bool GetBool(string key, bool defaultValue)
	{
		return _settings[key] is bool ? (bool)_settings[key] : defaultValue;
	}

	private void Set(string key, object value)
	{
		_settings[key] = value;
		PlayerPrefs.SetString(SaveKey, _settings.toJson());
	}
}
