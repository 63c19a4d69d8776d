using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of checkbox rows under a title. The apply button closes the popup and calls onApply,
/// which reads the rows; Back or Escape closes it without applying.
/// </summary>
public class MetroPopupCheckboxList : MetroPopupPage
{
	public MetroPopupCheckboxList Setup(List<MetroWidgetCheckboxListItem> items, Action onApply, string title, string applyText)
	{
		MetroLayout layout = MetroLayout.Create("center", Direction.vertical);
		layout.SetStyle(MetroStyle.DefaultFramed);
		Add(layout);

		layout.Add(MetroLabel.Create(title).SetStyle(MetroStyle.UnderlinedCenteredTitle));

		MetroSlider list = MetroSlider.Create(Direction.vertical, 4f);
		list.SetMass(4f);
		layout.Add(list);
		foreach (MetroWidgetCheckboxListItem item in items)
		{
			list.Add(item);
		}

		MetroLayout buttons = MetroLayout.Create(Direction.horizontal);
		layout.Add(buttons);
		MetroButton back = MetroButton.Create("txt_back");
		back.AddSpecialKey(KeyCode.Escape);
		back.OnButtonClicked += () => AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
		buttons.Add(back);
		MetroButton apply = MetroButton.Create(applyText);
		apply.OnButtonClicked += () =>
		{
			onApply();
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
		};
		buttons.Add(apply);

		return this;
	}
}
