using UnityEngine;

/// <summary>
/// Holds the current run's statistics and the overall ones, which are saved.
/// </summary>
public class GameStatsManager : AutoSingleton<GameStatsManager>
{
	private const string SaveKey = "GameStats";

	public GameStats CurrentRun { get; private set; }
	public GameStats Overall { get; private set; }

	protected override void OnAwake()
	{
		Object.DontDestroyOnLoad(gameObject);

		CurrentRun = new GameStats();
		Overall = GameStats.FromJsonData(Preference.GetString(SaveKey, "{}").hashtableFromJson() ?? new System.Collections.Hashtable());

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
	/// A cloud load replaced the saved statistics; the next Instance reads it again.
	/// </summary>
	private void OnGameLoadedFromCloud()
	{
		Destroy();
	}

	/// <summary>
	/// A new run starts with no statistics; missions register with it after this.
	/// </summary>
	public void OnGameStarted(Bike bike)
	{
		CurrentRun = new GameStats();
	}

	/// <summary>
	/// Adds the run into the overall statistics and saves them.
	/// </summary>
	public void EndGame(Bike bike)
	{
		Overall.Add(CurrentRun);
		Preference.SetString(SaveKey, Overall.ToJsonData().toJson());
	}
}
