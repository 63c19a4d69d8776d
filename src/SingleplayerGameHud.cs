/*
 * The single-player in-game HUD. It puts a powerup purchase widget in the centre layout and builds
 * the gas, nitro and mega-boost meters. On each update it fills the current meter, and it opens
 * the single-player pause menu for the bike.
 */
using Direction = PolyGeom2D.Direction;

public class SingleplayerGameHud : GameHud
{
	protected override void OnMenuUpdate()
	{
		// After the base update, the current meter gets boost fill while boosting and gas fill
		// otherwise, both as 0..1 values.
		base.OnMenuUpdate();

		// Update meter
		_meters[(int)_currentMeter].SetValue01(_bike.BikeBoost.IsBoosting() ? _bike.BikeBoost.GetBoost01() : _bike.BikeGas.GetGas01());
	}

	protected override MetroLayout CreateCenterLayout()
	{
		MetroLayout layout = MetroLayout.Create(Direction.vertical);

		// The powerup widget takes 4 of 8 mass units, between spacers of 1 and 3.
		layout.Add(MetroSpacer.Create(1f));

		// Powerup purchase
		layout.Add(MetroPowerupPurchase.Create(_bike).SetMass(4f));

		// Center
		layout.Add(MetroSpacer.Create(3f));

		return layout;
	}

	protected override void InitializeMeters(ref MetroSpacer spacer)
	{
		float textureWidth = 1.5f; // Of Gas/Nitro/MegaBoost
		_meters[(int)Meters.gas] = MetroWidgetMeter.Create(GameSpriteID.ICONGAS, MetroSkin.Slice9StatsMeterFillNegative, textureWidth, 2.25f, 0f, 3f);
		_meters[(int)Meters.nitro] = MetroWidgetMeter.Create(GameSpriteID.ICONNITRO, MetroSkin.Slice9NitroMeterFill, textureWidth, 2.5f, 0f, 3f);
		_meters[(int)Meters.megaBoost] = MetroWidgetMeter.Create(GameSpriteID.ICONMEGABOOST, MetroSkin.Slice9StatsMeterFill, textureWidth, 2.5f, 0f, 3f);

		spacer.Add(_meters[(int)Meters.gas]);
		spacer.Add(_meters[(int)Meters.nitro]);
		spacer.Add(_meters[(int)Meters.megaBoost]);
	}

	protected override MetroMenuPage CreatePauseMenu()
	{
		return MetroMenuPage.Create<MetroMenuSingleplayerPause>().Setup(_bike.Bike);
	}
}
