using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The paint jobs of a bike, one button each; those the player does not own look locked. On a
/// bike the player does not own, the paint jobs are only shown.
/// </summary>
public class MetroPanelBikePaintJobs : MetroWidget
{
	/// <summary>
	/// The bike, the chosen paint job and whether the player owns it.
	/// </summary>
	public event Action<Bike, PaintJobConfig, bool> OnPaintJobSelection;

	private MetroButton _previewed;

	public static MetroPanelBikePaintJobs Create(Bike bike)
	{
		MetroPanelBikePaintJobs panel = new GameObject(typeof(MetroPanelBikePaintJobs).ToString()).AddComponent<MetroPanelBikePaintJobs>();
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		panel.Add(layout);
		BikesManager bikes = AutoSingleton<BikesManager>.Instance;
		bool ownsBike = bikes.IsBikeUnlocked(bike);
		foreach (PaintJobConfig paintJob in Database.PaintJobsDB.GetConfigs().Values)
		{
			if (paintJob.BikeID != bike.BikeConfig.BikeID)
			{
				continue;
			}
			MetroButton button = MetroButton.Create();
			button.Add(MetroIcon.Create(paintJob.Path + "/Icon"));
			bool owned = bikes.IsPaintJobUnlocked(paintJob.PaintJobID);
			button.SetStyle(owned ? MetroStyle.Default : MetroStyle.Locked);
			if (ownsBike)
			{
				PaintJobConfig chosen = paintJob;
				button.OnButtonClicked += () => panel.Select(bike, chosen, button);
			}
			layout.Add(button);
		}
		return panel;
	}

	private void Select(Bike bike, PaintJobConfig paintJob, MetroButton button)
	{
		bool owned = AutoSingleton<BikesManager>.Instance.IsPaintJobUnlocked(paintJob.PaintJobID);
		_previewed = owned ? null : button;
		if (OnPaintJobSelection != null)
		{
			OnPaintJobSelection(bike, paintJob, owned);
		}
	}

	/// <summary>
	/// The paint job tried on was bought: it no longer looks locked.
	/// </summary>
	public void UnlockPreviewedPaintJob()
	{
		if (_previewed != null)
		{
			_previewed.SetStyle(MetroStyle.Default);
			_previewed = null;
		}
	}
}
