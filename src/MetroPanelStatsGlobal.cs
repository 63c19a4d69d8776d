using UnityEngine;

/// <summary>
/// The overall statistics over every bike, a row for each.
/// </summary>
public class MetroPanelStatsGlobal : MetroWidget
{
	public static MetroPanelStatsGlobal Create()
	{
		MetroPanelStatsGlobal panel = new GameObject(typeof(MetroPanelStatsGlobal).ToString()).AddComponent<MetroPanelStatsGlobal>();
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		panel.Add(layout);
		layout.Add(MetroLabel.Create("txt_overall"));
		GameStats overall = AutoSingleton<GameStatsManager>.Instance.Overall;
		foreach (GameStats.BikeStats.Type type in System.Enum.GetValues(typeof(GameStats.BikeStats.Type)))
		{
			layout.Add(CreateRow(type, overall.GetOverall(type)));
		}
		return panel;
	}

	/// <summary>
	/// The statistic's name on the left, its value on the right.
	/// </summary>
	public static MetroWidget CreateRow(GameStats.BikeStats.Type type, int value)
	{
		MetroLayout row = MetroLayout.Create(Direction.horizontal);
		row.Add(MetroLabel.Create(type.ToString()).SetAlignment(MetroAlign.Left));
		row.Add(MetroLabel.Create(value.ToString()).SetAlignment(MetroAlign.Right));
		return row;
	}
}
