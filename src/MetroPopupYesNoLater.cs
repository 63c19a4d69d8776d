using System;
using UnityEngine;

/// <summary>
/// A question with a yes and a no button. The buttons only call their handlers, which close the
/// popup themselves; with cancelOnEscape, Escape presses no.
/// </summary>
public class MetroPopupYesNoLater : MetroPopupPage
{
	private Action _onYes;
	private Action _onNo;

	public MetroPopupYesNoLater Setup(string title, string message, string yesText, string noText, bool cancelOnEscape = false)
	{
		return Setup(title, message, yesText, null, noText, null, cancelOnEscape, null);
	}

	/// <summary>
	/// The buttons may show an icon beside their text; with laterText, a third button only closes
	/// the popup.
	/// </summary>
	public MetroPopupYesNoLater Setup(string title, string message, string yesText, string yesIcon, string noText, string noIcon, bool cancelOnEscape, string laterText)
	{
		_width = 0.7f;
		_height = 0.6f;

		MetroLayout layout = MetroLayout.Create("center", Direction.vertical);
		layout.SetStyle(MetroStyle.DefaultFramed);
		Add(layout);
		layout.Add(MetroLabel.Create(title).SetStyle(MetroStyle.UnderlinedCenteredTitle));
		layout.Add(MetroLabel.Create(message.Localize().Wrap(30)).SetStyle(MetroStyle.PopupMsg).SetMass(2f));

		MetroLayout buttons = MetroLayout.Create(Direction.horizontal);
		layout.Add(buttons);
		MetroButton yes = CreateButton(yesText, yesIcon);
		yes.OnButtonClicked += () => Answer(_onYes);
		buttons.Add(yes);
		MetroButton no = CreateButton(noText, noIcon);
		no.OnButtonClicked += () => Answer(_onNo);
		if (cancelOnEscape)
		{
			no.AddSpecialKey(KeyCode.Escape);
		}
		buttons.Add(no);
		if (laterText != null)
		{
			MetroButton later = MetroButton.Create(laterText);
			later.OnButtonClicked += () => AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			buttons.Add(later);
		}

		return this;
	}

	private static MetroButton CreateButton(string text, string icon)
	{
		return icon == null ? MetroButton.Create(text) : MetroSkin.CreateMenuButton(text, icon, 1f);
	}

	public void OnButtonYes(Action onYes)
	{
		_onYes = onYes;
	}

	public void OnButtonNo(Action onNo)
	{
		_onNo = onNo;
	}

	private static void Answer(Action handler)
	{
		if (handler != null)
		{
			handler();
		}
	}
}
