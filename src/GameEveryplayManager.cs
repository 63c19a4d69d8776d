/*
 * Records gameplay with Everyplay between the game's record start and end events when enabled,
 * tagging each clip with the bike name and distance. The enabled flag is read from
 * PersistenceManager on awake and written back through Enabled.
 */
using UnityEngine;

public class GameEveryplayManager : AutoSingleton<GameEveryplayManager> {

	private bool _enabled;
	public bool Enabled
	{
		get { return _enabled; }
		set
		{
			_enabled = value;
			AutoSingleton<PersistenceManager>.Instance.UseEveryPlay = value;
		}
	}

	protected override void OnAwake () 
	{
		DontDestroyOnLoad(gameObject);
		_enabled = AutoSingleton<PersistenceManager>.Instance.UseEveryPlay;
		base.OnAwake();
	}

	protected override void OnStart()
	{
		GameEvents.GameRecordStartEvent += OnGameRecordStart;
		GameEvents.GameRecordEndEvent += OnGameRecordEnd;
		base.OnStart();
	}

	private void OnDisable()
	{
		GameEvents.GameRecordStartEvent -= OnGameRecordStart;
		GameEvents.GameRecordEndEvent -= OnGameRecordEnd;
	}

	private void OnGameRecordStart()
	{
		if(_enabled)
		{
			Everyplay.SharedInstance.StartRecording();
		}
	}

	private void OnGameRecordEnd(Bike bike, int distance)
	{
		if(_enabled)
		{
			// Metadata is set before StopRecording, and a null bike is tagged with an empty name.
			Everyplay.SharedInstance.SetMetadata("Bike", bike == null ? string.Empty : bike.BikeConfig.DisplayName.Localize());
			Everyplay.SharedInstance.SetMetadata("Distance", distance);
			Everyplay.SharedInstance.StopRecording();
		}
	}

	public void ShowHub()
	{
		if(_enabled)
		{
			Everyplay.SharedInstance.ShowWithPath("/feed/game");
		}
	}
}
