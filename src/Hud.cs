using UnityEngine;

/// <summary>
/// The page shown over a run: a pause button (Escape too) that opens the run's pause menu, the
/// meters, and what the run puts in the centre and on the right. OnMenuUpdate follows the run
/// every frame, even under the pause menu.
/// </summary>
public abstract class Hud : MetroMenuPage
{
	protected MetroWidgetMeter[] _meters = new MetroWidgetMeter[3];
	protected Meters _currentMeter = Meters.gas;
	protected MetroIcon _rightArrow;
	protected Match _match;

	public void Setup(Match match)
	{
		_match = match;
	}

	protected override void OnStart()
	{
		MetroLayout layout = MetroLayout.Create(Direction.horizontal);
		Add(layout);

		MetroLayout left = MetroLayout.Create(Direction.vertical);
		layout.Add(left);
		MetroButton pause = MetroButton.Create();
		pause.Add(MetroIcon.Create(GameSpriteID.BUTTONPAUSE, 1.5f));
		pause.AddSpecialKey(KeyCode.Escape);
		pause.OnButtonClicked += () => AutoSingleton<MetroMenuStack>.Instance.Push(CreatePauseMenu(), MetroAnimation.popup);
		left.Add(pause);
		left.Add(CreateMetersSpacer().SetMass(4f));

		layout.Add(CreateCenterLayout().SetMass(3f));
		layout.Add(CreateRightLayout());
		for (int i = 1; i < _meters.Length; i++)
		{
			_meters[i].Hide(true);
		}
		base.OnStart();
	}

	protected abstract MetroLayout CreateCenterLayout();

	protected abstract MetroSpacer CreateMetersSpacer();

	protected abstract MetroLayout CreateRightLayout();

	protected abstract MetroMenuPage CreatePauseMenu();
}
