using UnityEngine;

/// <summary>
/// The HUD of a ride: the meter of the gas, or of the boost while it lasts, and the distance and
/// stars of the run on the right.
/// </summary>
public abstract class GameHud : Hud
{
	protected BikeController _bike;
	private MetroLabel _distance;
	private MetroLabel _stars;

	public void Setup(Match match, BikeController bike)
	{
		_bike = bike;
		Setup(match);
	}

	protected abstract void InitializeMeters(ref MetroSpacer spacer);

	protected override MetroSpacer CreateMetersSpacer()
	{
		MetroSpacer spacer = MetroSpacer.Create();
		InitializeMeters(ref spacer);
		return spacer;
	}

	protected override MetroLayout CreateRightLayout()
	{
		MetroLayout right = MetroLayout.Create(Direction.vertical);
		_distance = MetroLabel.Create("0 m");
		_distance.SetAlignment(MetroAlign.Right);
		right.Add(_distance);
		_stars = MetroLabel.Create("0");
		_stars.SetAlignment(MetroAlign.Right);
		right.Add(_stars);
		right.Add(MetroSpacer.Create(4f));
		return right;
	}

	protected override void OnMenuUpdate()
	{
		Meters previous = _currentMeter;
		_currentMeter = _bike.BikeBoost.IsBoosting() ? (_bike.BikeBoost.IsMegaBoosting() ? Meters.megaBoost : Meters.nitro) : Meters.gas;
		if (_currentMeter != previous)
		{
			_meters[(int)previous].Hide(false);
			_meters[(int)_currentMeter].Show();
		}
		GameStats run = AutoSingleton<GameStatsManager>.Instance.CurrentRun;
		_distance.SetText(run.GetValue(_bike.Bike, GameStats.BikeStats.Type.maxDistance) + " m");
		_stars.SetText(run.GetValue(_bike.Bike, GameStats.BikeStats.Type.starsPickedUp).ToString());
	}
}
