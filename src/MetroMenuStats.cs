/*
 * Builds a stats page split horizontally into a vertical slider of buttons and a stats panel. The
 * slider holds an overall-stats button followed by one button per unlocked bike. Every click goes
 * through SelectButton, which highlights the bike button, scrolls the slider to it and refreshes
 * the panel. The overall button is selected before base.OnStart runs, so the panel opens on
 * overall stats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MetroMenuStats : MetroMenuPage
{
	List<MetroButtonBike> _sliderButtons;
	MetroButton _selectedButton;
	MetroSlider _slider;
	MetroWidgetStats _panelStats;
	
	protected override void OnStart()
	{
		// Prepare background in case we directly display this page without going through the MainMenu
		MetroQuad back = MetroSkin.GetMainMenuBackground(transform);
		back.transform.localPosition = new Vector3(0,0,5);
		
		// Add a layout
		MetroLayout layout = MetroLayout.Create(Direction.horizontal);
		Add(layout);
		
		// Create a button per bike
		_sliderButtons = new List<MetroButtonBike>();
		
		// The slider's mass of 0.25 and the panel's mass of 0.75 sum to 1 across the layout's two
		// children.
		_slider = MetroSlider.Create(Direction.vertical, 5.25f);
		_slider.SetMass(0.25f);
		layout.Add(_slider);
		
		MetroButton globalStatsButton = MetroSkin.CreateMenuButton("txt_overall", MenuSpriteID.ICONSTATS, 1.5f, true);
		globalStatsButton.OnButtonClicked += () => { SelectButton(globalStatsButton); };
		_slider.Add(globalStatsButton);
		
		List<Bike> unlockedBikes = AutoSingleton<BikesManager>.Instance.GetUnlockedBikes();
		foreach(Bike bike in unlockedBikes)
		{
			MetroButtonBike button = MetroButtonBike.Create(bike, 0.5f);
			button.SetStyle(MetroStyle.Transparent);
			// Each pass declares its own button variable, so each lambda captures and selects its
			// own bike's button.
			button.OnButtonClicked += () => { SelectButton(button); };
			_slider.Add(button);
			
			_sliderButtons.Add(button);
		}

		// The callback given to the panel replaces this page on the menu stack with the options
		// page, sliding left.
		_panelStats = MetroWidgetStats.Create( () => AutoSingleton<MetroMenuStack>.Instance.Replace( MetroMenuPage.Create<MetroMenuOptions>(), MetroAnimation.slideLeft));
		_panelStats.SetMass(0.75f);
		layout.Add(_panelStats);
		
		SelectButton(globalStatsButton);
		
		base.OnStart();
	}
	
	void SelectButton(MetroButton button)
	{
		// Clicking the already selected button does nothing, so the panel is not refreshed twice.
		if(_selectedButton != button)
		{
			// Only bike buttons are in this list, so the overall button is never highlighted; it
			// is only focused and handed to the panel.
			_sliderButtons.ForEach(b => b.Select(false));
			if(button is MetroButtonBike)
			{
				MetroButtonBike bikeButton = button as MetroButtonBike;
				bikeButton.Select(true);
			}
			_selectedButton = button;
			_slider.Focus(_selectedButton);
			_panelStats.RefreshPanel(_selectedButton);
		}
	}
}
