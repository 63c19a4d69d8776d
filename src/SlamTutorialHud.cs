/*
 * HUD for the slam tutorial. Setup stores the bike and reads the slam target from the key-value
 * database before calling the base Setup. OnStart attaches a StuntHud for the bike and, after the
 * base start, hides the nitro and mega-boost meters. Each update hides the HUD while the game is
 * paused and switches the visible meter between gas, nitro and mega-boost to match the bike. It
 * then fills that meter and shows the slam count against the target.
 */
using UnityEngine;
using Direction = PolyGeom2D.Direction;

/// <summary>
/// GameHud in charge of displaying the GameHud for the slam tutorial.
/// </summary>
public class SlamTutorialHud : Hud
{
	private BikeController _bike;
	private MetroLabel _slams;
	private int _target;

	// Initialization
	// --------------------------------------
	public void Setup(Match match, BikeController bike)
	{
		_bike = bike;
		// Uses 3 when the key is absent.
		_target = Database.KeyValuesDB.Get<int>(TUTORIAL.SLAM_TARGET, 3);

		Setup(match);
	}

	protected override void OnStart()
	{
		new GameObject("Stunt Hud").AddComponent<StuntHud>().Setup(_bike);
		base.OnStart();

		// Force Negative display
		_meters[(int)Meters.nitro].Hide(true);
		_meters[(int)Meters.megaBoost].Hide(true);
	}

	// Implementation
	// --------------------------------------
	protected override MetroLayout CreateCenterLayout()
	{
		MetroLayout layout = MetroLayout.Create(Direction.vertical);

		// Slam notification
		MetroWidgetNotification alertBox = MetroWidgetNotification.Create("txt_tutorialGameSlamNotification".Localize(), null, 1f);
		layout.Add(alertBox);

		//Spacer to hide layout
		layout.Add(MetroSpacer.Create(8f));

		return layout;
	}

	protected override MetroSpacer CreateMetersSpacer()
	{
		MetroSpacer spacerMeters = MetroSpacer.Create();

		// Top
		spacerMeters.Add(MetroSpacer.Create(12f));

		float textureWidth = 1.5f; // Of Gas/Nitro/MegaBoost
		_meters[(int)Meters.gas] = MetroWidgetMeter.Create(GameSpriteID.ICONGAS, MetroSkin.Slice9StatsMeterFillNegative, textureWidth, 3f, 0f, 2.5f);
		_meters[(int)Meters.nitro] = MetroWidgetMeter.Create(GameSpriteID.ICONNITRO, MetroSkin.Slice9NitroMeterFill, textureWidth, 2.5f, 0f, 2.5f);
		_meters[(int)Meters.megaBoost] = MetroWidgetMeter.Create(GameSpriteID.ICONMEGABOOST, MetroSkin.Slice9StatsMeterFill, textureWidth, 2.5f, 0f, 2.5f);

		spacerMeters.Add(_meters[(int)Meters.gas]);
		spacerMeters.Add(_meters[(int)Meters.nitro]);
		spacerMeters.Add(_meters[(int)Meters.megaBoost]);
		return spacerMeters;
	}

	protected override MetroLayout CreateRightLayout()
	{
		MetroLayout rightLayout = MetroLayout.Create(Direction.vertical);

		//Label displaying the amount of slams achieved
		_slams = MetroLabel.Create("txt_slamCount");
		_slams.SetFont(MetroSkin.FontBig);
		_slams.SetAlignment(MetroAlign.Right);
		_slams.SetOffset(new Vector3(-1f, -4f));
		_slams.AddOutline();
		rightLayout.Add(_slams);

		// Top
		rightLayout.Add(MetroSpacer.Create(9f));

		// GoTo arrow
		_rightArrow = MetroIcon.Create(GameSpriteID.SPRITEROUNDARROW, 1.5f);
		_rightArrow.SetMass(4f);
		_rightArrow.SetAlignment(MetroAlign.Bottom);
		// The arrow is drawn at half opacity.
		_rightArrow.transform.GetComponentInChildren<MeshRenderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
		// Mirrored horizontally unless inverted controls are on.
		if (!AutoSingleton<PersistenceManager>.Instance.UseInvertedControl)
		{
			_rightArrow.transform.localScale = new Vector3(-1f, 1f, 1f);
		}
		rightLayout.Add(_rightArrow);

		return rightLayout;
	}

	protected override MetroMenuPage CreatePauseMenu()
	{
		return MetroMenuPage.Create<MetroMenuSlamTutorialPause>();
	}

	public override void LayoutChilds()
	{
		base.LayoutChilds();
	}

	protected override void OnMenuUpdate()
	{
		bool paused = AutoSingleton<PauseManager>.Instance.IsPaused();
		// The state changes only when it disagrees with the pause: pausing while active hides the
		// HUD, and resuming while hidden shows it.
		if (IsActive() == paused)
		{
			SetActive(!paused);
		}

		Meters prev = _currentMeter;
		// Mega-boost is checked only while boosting. For example, boosting without mega-boost
		// selects nitro, and not boosting selects gas.
		_currentMeter = _bike.BikeBoost.IsBoosting() ? (_bike.BikeBoost.IsMegaBoosting() ? Meters.megaBoost : Meters.nitro) : Meters.gas;

		if (_currentMeter != prev)
		{
			// The previous meter is hidden and the new one shown only when the selection changes.
			_meters[(int)prev].Hide(false);

			if (_meters[(int)_currentMeter] != null)
				_meters[(int)_currentMeter].Show();
		}
		// Boost meters get the boost fill and the gas meter gets the gas fill.
		_meters[(int)_currentMeter].SetValue01(_bike.BikeBoost.IsBoosting() ? _bike.BikeBoost.GetBoost01() : _bike.BikeGas.GetGas01());
		// Formats the localized txt_slamCount with the current slam count and _target, for example
		// 1 and 3.
		_slams.SetText("txt_slamCount".Localize(AutoSingleton<SlamTutorialGameManager>.Instance.SlamCount, _target));
	}
}
