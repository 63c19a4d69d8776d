using UnityEngine;

/// <summary>
/// A mission as a row: a checkmark once completed, its description and what remains to do.
/// </summary>
public class MetroPanelMissionEntry : MetroWidget
{
	public static MetroPanelMissionEntry Create(Mission mission, bool isNew)
	{
		MetroPanelMissionEntry entry = new GameObject(typeof(MetroPanelMissionEntry).ToString()).AddComponent<MetroPanelMissionEntry>();
		MetroLayout layout = MetroLayout.Create(Direction.horizontal);
		entry.Add(layout);
		layout.Add(mission.Completed ? (MetroWidget)MetroIcon.Create(MenuSpriteID.ICONCHECKMARK) : MetroSpacer.Create()).SetMass(0.2f);
		layout.Add(MetroLabel.Create(mission.Description).SetAlignment(MetroAlign.Left));
		layout.Add(MetroLabel.Create(mission.GetRemainingValueBeforeCompletion())).SetMass(0.5f);
		if (isNew)
		{
			entry.SetStyle(MetroStyle.Highlight);
		}
		return entry;
	}
}
