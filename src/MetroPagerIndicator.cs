using UnityEngine;

/// <summary>
/// Shows which page of a pager is in view, as "page / pages".
/// </summary>
public class MetroPagerIndicator : MetroWidget
{
	private MetroPager _pager;
	private MetroLabel _label;

	public static MetroPagerIndicator Create(MetroPager pager)
	{
		MetroPagerIndicator indicator = new GameObject(typeof(MetroPagerIndicator).ToString()).AddComponent<MetroPagerIndicator>();
		indicator._pager = pager;
		indicator._label = MetroLabel.Create(string.Empty);
		indicator.Add(indicator._label);
		indicator.Update();
		return indicator;
	}

	private void Update()
	{
		_label.SetText((_pager.CurrentPage + 1) + " / " + _pager.PageCount);
	}
}
