/*
 * A stats screen built as a vertical layout: a swappable panel takes 0.85 of the height, above a
 * row whose back button calls the given callback and also answers the Escape key. RefreshPanel
 * shows bike stats for a bike button and global stats for any other button.
 */
using System;
using UnityEngine;

public class MetroWidgetStats : MetroWidget
{
	private MetroWidget _panel;

	public static MetroWidgetStats Create(Action onBack)
	{
		GameObject go = new GameObject(typeof(MetroWidgetStats).ToString());
		go.transform.position = Vector3.zero;
		MetroWidgetStats stats = go.AddComponent<MetroWidgetStats>();
		stats.Setup(onBack);
		return stats;
	}

	private void Setup(Action onBack)
	{
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		Add(layout);

		_panel = MetroSpacer.Create("_panel");
		_panel.SetMass(0.85f);
		layout.Add(_panel);

		MetroLayout bottomRow = MetroLayout.Create(Direction.horizontal);
		bottomRow.SetMass(0.15f);
		layout.Add(bottomRow);

		bottomRow.Add(MetroSpacer.Create(0.7f));
		MetroButton back = MetroButton.Create("txt_back");
		back.AddSpecialKey(KeyCode.Escape);
		back.SetMass(0.3f);
		back.OnButtonClicked += onBack;
		bottomRow.Add(back);
	}

	public void RefreshPanel(MetroButton selectedButton)
	{
		MetroWidget newPanel = null;
		if (selectedButton is MetroButtonBike)
		{
			MetroButtonBike bikeButton = selectedButton as MetroButtonBike;
			newPanel = MetroPanelStatsBike.Create(bikeButton.GetBike());
		}
		else
		{
			newPanel = MetroPanelStatsGlobal.Create();
		}

		// The old panel's GameObject is destroyed only after Replace. The new panel's parent is
		// then reflowed so the new panel is laid out.
		_panel.Replace(newPanel);

		Destroy(_panel.gameObject);
		_panel = newPanel;
		_panel.Parent.Reflow();
	}
}
