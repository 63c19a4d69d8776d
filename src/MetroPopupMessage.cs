/*
 * Fills a popup page with a framed vertical layout of title, message and button. It returns itself
 * so the page can be pushed in one expression.
 */
using System;
using UnityEngine;

/// <summary>
/// A title, a message and one button, which closes the popup and then calls onClose.
/// </summary>
public class MetroPopupMessage : MetroPopupPage
{
	public MetroPopupMessage Setup(string title, string message, string buttonText = "txt_ok", Action onClose = null)
	{
		_width = 0.7f;
		_height = 0.6f;

		MetroLayout layout = MetroLayout.Create("center", Direction.vertical);
		layout.SetStyle(MetroStyle.DefaultFramed);
		Add(layout);

		MetroWidget titleLabel = MetroLabel.Create(title).SetStyle(MetroStyle.UnderlinedCenteredTitle);
		layout.Add(titleLabel);

		// Wrapping after Localize makes the limit of 30 apply to the translated text; the title is
		// shown as given.
		MetroWidget messageLabel = MetroLabel.Create(message.Localize().Wrap(30)).SetStyle(MetroStyle.PopupMsg);
		messageLabel.SetMass(2f);
		layout.Add(messageLabel);

		MetroButton button = MetroButton.Create(buttonText);
		button.AddSpecialKey(KeyCode.Escape);
		button.OnButtonClicked += () =>
		{
			// The popup is popped before onClose runs, so onClose can push a new page without it
			// landing above this popup.
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			if (onClose != null)
			{
				onClose();
			}
		};
		layout.Add(button);

		return this;
	}
}
