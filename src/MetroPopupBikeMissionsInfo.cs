/*
 * Fills a popup of width 0.8 and height 0.85 for one bike. From top to bottom it shows a missions
 * title, the bike icon beside the given progress text, and a separator. Below that comes either a
 * tilted red completion label or one entry per current mission, then a close button. Setup returns
 * the page itself so the call can be chained after creation.
 */
using UnityEngine;

public class MetroPopupBikeMissionsInfo : MetroPopupPage
{
	public MetroPopupBikeMissionsInfo Setup(Bike bike, string progress)
	{
		_width = 0.8f;
		_height = 0.85f;
		
		MetroLayout layout = MetroLayout.Create("center", Direction.vertical);
		Add(layout);
		
		MetroWidget title = MetroLabel.Create("txt_missions").SetMass(1.15f);
		title.SetStyle(MetroStyle.UnderlinedCenteredTitle);
		layout.Add(title);
		
		MetroWidget bikeLayout = MetroLayout.Create(Direction.horizontal).SetMass(1.6f);
		layout.Add(bikeLayout);
		
		bikeLayout.Add(MetroSpacer.Create(0.5f));
		
		// Bike icon with mission progress
		bikeLayout.Add(MetroIconBike.Create(bike, 0.8f));
		bikeLayout.Add(MetroLabel.Create(progress));
		
		bikeLayout.Add(MetroSpacer.Create(0.5f));
		
		MetroSpacer separator = MetroSpacer.Create(0.15f);
		separator.AddSlice9Background(MetroSkin.Slice9Separator, MetroSlice9.Slice9Content.full);
		separator.SetPadding(20, 0);
		layout.Add(separator);
		
		layout.Add(MetroSpacer.Create(0.3f));
		
		// Missions for this bike
		if((bike.CurrentMissions.Count == 0) && (AutoSingleton<MissionManager>.Instance.GetCompletedMissionCount(bike) == 0))
		{
			AutoSingleton<MissionManager>.Instance.UpdateCurrentMissions(bike);
		}
		
		// This check runs after the possible update above, so a freshly filled bike lists its new
		// missions.
		if(AutoSingleton<MissionManager>.Instance.AreAllMissionsCompleted(bike))
		{
			MetroWidget section = MetroLabel.Create("txt_missionsComplete").SetFont(MetroSkin.FontVeryBig);
			section.SetColor(Color.red);
			section.SetAlignment(MetroAlign.Center);
			// Rotates the completion label 10 degrees about the z axis.
			section.transform.rotation = Quaternion.Euler(0, 0, 10);
			// Spacers on both sides of the label keep it apart from the separator above and the
			// close button.
			layout.Add(MetroSpacer.Create());
			layout.Add(section);
			layout.Add(MetroSpacer.Create());
		}
		else
		{
			foreach(Mission mission in bike.CurrentMissions)
			{
				MetroPanelMissionEntry entry = MetroPanelMissionEntry.Create(mission, false);
				entry.SetPadding(10, 0);
				layout.Add(entry);
			}
		}
		
		// The close button is added after all content so it sits on top of the filled layout.
		AddPopupCloseButton();
		return this;
	}
}
