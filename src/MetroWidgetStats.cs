using System;
using UnityEngine;

public class MetroWidgetStats : MetroWidget
{
	private MetroWidget _panel;

	public static MetroWidgetStats Create(Action onBack)
	{
		GameObject go = new GameObject(typeof(MetroWidgetStats).ToString());
		go.transform.position = Vector3.zero;
		MetroWidgetStats w = go.AddComponent<MetroWidgetStats>();
		w.Setup(onBack);
		return w;
	}

	private void Setup(Action onBack)
	{
		MetroLayout l0 = MetroLayout.Create(Direction.vertical);
		Add(l0);

		_panel = MetroSpacer.Create("_panel");
		_panel.SetMass(0.85f);
		l0.Add(_panel);

		MetroLayout l1 = MetroLayout.Create(Direction.horizontal);
		l1.SetMass(0.15f);
		l0.Add(l1);

		l1.Add(MetroSpacer.Create(0.7f));
		MetroButton b = MetroButton.Create("txt_back");
		// Escape triggers the same back action.
		b.AddSpecialKey(KeyCode.Escape);
		b.SetMass(0.3f);
		b.OnButtonClicked += onBack;
		l1.Add(b);
	}

	public void RefreshPanel(MetroButton selectedButton)
	{
		MetroWidget newPanel = null;
		// Bike buttons show that bike's stats; any other button shows the global panel.
		if (selectedButton is MetroButtonBike)
		{
			MetroButtonBike bikeButton = selectedButton as MetroButtonBike;
			newPanel = MetroPanelStatsBike.Create(bikeButton.GetBike());
		}
		else
		{
			newPanel = MetroPanelStatsGlobal.Create();
		}

		// Replace runs while the old panel still exists. Only then is it destroyed, and the reflow
		// goes through the new panel's parent.
		_panel.Replace(newPanel);

		Destroy(_panel.gameObject);
		_panel = newPanel;
		_panel.Parent.Reflow();
	}
}
