/*
 * Fills the GameHud slots for a multiplayer turn: CreateCenterLayout reads the turn length and
 * builds the countdown label, and InitializeMeters creates the gas, nitro and mega boost meters.
 * OnMenuUpdate then refreshes the current meter and the countdown. CreateCenterLayout has to run
 * before OnMenuUpdate, which reads _turnLength and _timeLeft.
 */
using UnityEngine;

/// <summary>
/// The HUD of a multiplayer turn: the meters, the time left in the centre, and the run's distance
/// and stars on the right.
/// </summary>
public class MultiplayerGameHud : GameHud
{
	private MetroLabel _timeLeft;
	private float _turnLength;

	protected override void OnMenuUpdate()
	{
		base.OnMenuUpdate();
		// Only the meter at _currentMeter moves. It shows the boost level while boosting and gas
		// otherwise.
		_meters[(int)_currentMeter].SetValue01(_bike.BikeBoost.IsBoosting() ? _bike.BikeBoost.GetBoost01() : _bike.BikeGas.GetGas01());
		// Example: in a 45 s turn with the timer at 44.2, the label shows 1 s; after the turn
		// ends, Max holds it at 0 s.
		_timeLeft.SetText(Mathf.CeilToInt(Mathf.Max(0f, _turnLength - AutoSingleton<MultiPlayerGameManager>.Instance.GetGameTimer())) + " s");
	}

	protected override MetroLayout CreateCenterLayout()
	{
		// 45f is the fallback value passed to KeyValuesDB.Get.
		_turnLength = Database.KeyValuesDB.Get(MULTIPLAYER.TIMER, 45f);
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		_timeLeft = MetroLabel.Create(Mathf.CeilToInt(_turnLength) + " s");
		_timeLeft.SetFont(MetroSkin.FontBig);
		_timeLeft.AddOutline();
		layout.Add(_timeLeft);
		layout.Add(MetroSpacer.Create(8f));
		return layout;
	}

	protected override void InitializeMeters(ref MetroSpacer spacer)
	{
		_meters[(int)Meters.gas] = MetroWidgetMeter.Create(GameSpriteID.ICONGAS, MetroSkin.Slice9StatsMeterFillNegative, 1.5f, 2.25f, 0f, 3f);
		_meters[(int)Meters.nitro] = MetroWidgetMeter.Create(GameSpriteID.ICONNITRO, MetroSkin.Slice9NitroMeterFill, 1.5f, 2.5f, 0f, 3f);
		_meters[(int)Meters.megaBoost] = MetroWidgetMeter.Create(GameSpriteID.ICONMEGABOOST, MetroSkin.Slice9StatsMeterFill, 1.5f, 2.5f, 0f, 3f);
		foreach (MetroWidgetMeter meter in _meters)
		{
			spacer.Add(meter);
		}
	}

	protected override MetroMenuPage CreatePauseMenu()
	{
		return MetroMenuPage.Create<MetroMenuMultiplayerPause>();
	}
}
