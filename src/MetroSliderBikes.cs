/*
 * Builds a slider of MetroButtonBike buttons, one per AddBike call, whose positions in _buttons
 * are the indices used for selection. Clicking a button marks it selected and then calls the
 * caller's handler. Lock icons are kept per button in _locks, so they can be removed and redrawn
 * when the licence or a bike's ownership changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bikes of the catalogue in a row, the selected one highlighted. A bike the player does not
/// own shows a lock, or the licence sign when it needs a higher licence than the player's.
/// </summary>
public class MetroSliderBikes : MetroSlider
{
	private List<MetroButtonBike> _buttons = new List<MetroButtonBike>();
	private Dictionary<MetroButtonBike, MetroIcon> _locks = new Dictionary<MetroButtonBike, MetroIcon>();
	private int _selected;
	private LicenseID _license;

	public static MetroSliderBikes Create(Direction direction, float visibleCount, int selected)
	{
		MetroSliderBikes slider = new GameObject(typeof(MetroSliderBikes).ToString()).AddComponent<MetroSliderBikes>();
		slider._direction = direction;
		slider._visibleCount = visibleCount;
		slider._selected = selected;
		slider._license = MissionManager.GetCurrentLicenseID();
		return slider;
	}

	protected override void OnStart()
	{
		// Needs at least one bike added, and the index given to Create in range, before start.
		Focus(_buttons[_selected]);
	}

	public void AddBike(Bike bike, bool selected, Action<Bike> onSelection)
	{
		MetroButtonBike button = MetroButtonBike.Create(bike, 1f);
		// Only the look changes here; _selected keeps the index given to Create.
		button.Select(selected);
		// Captured per button: the count before adding equals this button's index in _buttons.
		int index = _buttons.Count;
		button.OnButtonClicked += () =>
		{
			SetSelectedItem(index);
			onSelection(bike);
		};
		_buttons.Add(button);
		Add(button);
		UpdateLock(button);
	}

	public void SetSelectedItem(int index)
	{
		_buttons[_selected].Select(false);
		_selected = index;
		_buttons[_selected].Select(true);
		Focus(_buttons[_selected]);
	}

	public void UnlockSelectedBike()
	{
		UpdateLock(_buttons[_selected]);
	}

	public void UpdateLicense(LicenseID license)
	{
		_license = license;
		_buttons.ForEach(UpdateLock);
	}

	private void UpdateLock(MetroButtonBike button)
	{
		MetroIcon icon;
		if (_locks.TryGetValue(button, out icon))
		{
			// Any old icon is removed first, so repeated updates never stack icons, and an
			// unlocked bike ends up with none.
			icon.Destroy();
			_locks.Remove(button);
		}
		Bike bike = button.GetBike();
		if (!AutoSingleton<BikesManager>.Instance.IsBikeUnlocked(bike))
		{
			// The enum comparison decides: a licence at or below the player's shows the plain
			// lock, and a higher one shows the licence sign.
			_locks[button] = MetroIcon.Create(bike.BikeConfig.LicenseID <= _license ? MenuSpriteID.ICONLOCK : MenuSpriteID.ICONLICENSEREQUIRED, 0.5f);
			button.Add(_locks[button]);
		}
		button.Reflow();
	}
}
