using UnityEngine;

/// <summary>
/// A bike's speed, flip and boost as bars, out of the best any bike and paint job reach; the paint
/// job's bonus shows as a boost on each bar.
/// </summary>
public class MetroPanelBikeStats : MetroWidget
{
	private MetroWidgetStatBar _speed;
	private MetroWidgetStatBar _flip;
	private MetroWidgetStatBar _boost;

	public static MetroPanelBikeStats Create(Bike bike)
	{
		MetroPanelBikeStats panel = new GameObject(typeof(MetroPanelBikeStats).ToString()).AddComponent<MetroPanelBikeStats>();
		BikesManager bikes = AutoSingleton<BikesManager>.Instance;
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		panel.Add(layout);
		panel._speed = AddRow(layout, "txt_statSpeed", bike.BikeConfig.Speed / (float)bikes.GetMaxSpeedSetting());
		panel._flip = AddRow(layout, "txt_statFlip", bike.BikeConfig.Flip / (float)bikes.GetMaxFlipSetting());
		panel._boost = AddRow(layout, "txt_statBoost", bike.BikeConfig.Boost / (float)bikes.GetMaxBoostSetting());
		panel.UpdatePaintJob(bike.PaintJobConfig);
		return panel;
	}

	private static MetroWidgetStatBar AddRow(MetroLayout layout, string name, float progress)
	{
		layout.Add(MetroLabel.Create(name));
		MetroWidgetStatBar bar = MetroWidgetStatBar.Create(progress, 0.2f, 0.2f);
		layout.Add(bar);
		return bar;
	}

	public void UpdatePaintJob(PaintJobConfig paintJob)
	{
		BikesManager bikes = AutoSingleton<BikesManager>.Instance;
		_speed.SetStatBoost(paintJob.Speed / (float)bikes.GetMaxSpeedSetting());
		_flip.SetStatBoost(paintJob.Flip / (float)bikes.GetMaxFlipSetting());
		_boost.SetStatBoost(paintJob.Boost / (float)bikes.GetMaxBoostSetting());
	}
}
