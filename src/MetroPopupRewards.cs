using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows rewards the player gets; giving them is the caller's part. Continue closes the popup and
/// calls onContinue; onClosed runs whenever the popup leaves the stack.
/// </summary>
public class MetroPopupRewards : MetroPopupPage
{
	private Action _onClosed;

	public MetroPopupRewards Setup(string title, string description, List<Reward> rewards, Action onContinue, Action onClosed)
	{
		_onClosed = onClosed;

		MetroLayout layout = MetroLayout.Create("center", Direction.vertical);
		layout.SetStyle(MetroStyle.DefaultFramed);
		Add(layout);

		layout.Add(MetroLabel.Create(title).SetStyle(MetroStyle.UnderlinedCenteredTitle));
		layout.Add(MetroLabel.Create(description.Localize().Wrap(30)).SetStyle(MetroStyle.PopupMsg));

		MetroLayout rewardsRow = MetroLayout.Create(Direction.horizontal);
		rewardsRow.SetMass(2f);
		layout.Add(rewardsRow);
		foreach (Reward reward in rewards)
		{
			rewardsRow.Add(MetroWidgetReward.Create(reward));
		}

		MetroButton button = MetroButton.Create("txt_continue");
		button.AddSpecialKey(KeyCode.Escape);
		button.OnButtonClicked += () =>
		{
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			if (onContinue != null)
			{
				onContinue();
			}
		};
		layout.Add(button);

		return this;
	}

	protected override void Cleanup()
	{
		if (_onClosed != null)
		{
			_onClosed();
		}
		base.Cleanup();
	}
}
