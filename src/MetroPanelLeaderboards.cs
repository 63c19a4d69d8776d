using UnityEngine;

/// <summary>
/// The player's bests on the run's leaderboards, over every bike: the distance, and the distance
/// the rider went after the crash.
/// </summary>
public class MetroPanelLeaderboards : MetroWidget
{
	public static MetroPanelLeaderboards Create()
	{
		MetroPanelLeaderboards panel = new GameObject(typeof(MetroPanelLeaderboards).ToString()).AddComponent<MetroPanelLeaderboards>();
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		panel.Add(layout);
		layout.Add(MetroLabel.Create("txt_googleLeaderboards").SetStyle(MetroStyle.CenteredTitle));
		layout.Add(CreateRow("txt_leaderboardDistance", GameStats.BikeStats.Type.maxDistance));
		layout.Add(CreateRow("txt_leaderboardAfterCrash", GameStats.BikeStats.Type.afterCrashMaxDistance));
		return panel;
	}

	private static MetroLayout CreateRow(string text, GameStats.BikeStats.Type type)
	{
		MetroLayout row = MetroLayout.Create(Direction.horizontal);
		row.Add(MetroLabel.Create(text).SetAlignment(MetroAlign.Left));
		row.Add(MetroLabel.Create(AutoSingleton<GameStatsManager>.Instance.Overall.GetMax(type) + " m").SetAlignment(MetroAlign.Right));
		return row;
	}
}
