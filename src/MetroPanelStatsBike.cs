/*
 * Builds a vertical layout headed by the bike's display name, with one row per statistic type in
 * enum order. Each value comes from GameStatsManager's overall stats for that bike, and each row's
 * formatting is left to MetroPanelStatsGlobal.CreateRow.
 */
using UnityEngine;

/// <summary>
/// One bike's overall statistics, a row for each.
/// </summary>
public class MetroPanelStatsBike : MetroWidget
{
	public static MetroPanelStatsBike Create(Bike bike)
	{
		MetroPanelStatsBike panel = new GameObject(typeof(MetroPanelStatsBike).ToString()).AddComponent<MetroPanelStatsBike>();
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		panel.Add(layout);
		layout.Add(MetroLabel.Create(bike.BikeConfig.DisplayName));
		GameStats overall = AutoSingleton<GameStatsManager>.Instance.Overall;
		foreach (GameStats.BikeStats.Type type in System.Enum.GetValues(typeof(GameStats.BikeStats.Type)))
		{
			layout.Add(MetroPanelStatsGlobal.CreateRow(type, overall.GetValue(bike, type)));
		}
		return panel;
	}
}
