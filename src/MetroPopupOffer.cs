using System;
using UnityEngine;

/// <summary>
/// An offer: a title, a picture, a message, a highlight such as a discount (or none when empty),
/// the app store price of its pack when it sells one, and a button that closes the popup and takes
/// the offer. The corner button closes it without.
/// </summary>
public class MetroPopupOffer : MetroPopupPage
{
	public MetroPopupOffer Setup(string title, MetroIcon icon, string message, string buttonText, Action onAccept, string highlight, IAP iap)
	{
		MetroLayout layout = MetroLayout.Create("center", Direction.vertical);
		layout.SetStyle(MetroStyle.DefaultFramed);
		Add(layout);
		layout.Add(MetroLabel.Create(title).SetStyle(MetroStyle.UnderlinedCenteredTitle));
		layout.Add(icon.SetMass(2f));
		layout.Add(MetroLabel.Create(message.Localize().Wrap(30)).SetStyle(MetroStyle.PopupMsg));
		if (highlight != string.Empty)
		{
			layout.Add(MetroLabel.Create(highlight).SetStyle(MetroStyle.Highlight));
		}
		if (iap != null)
		{
			layout.Add(MetroLabel.Create(iap.DefaultPrice));
		}

		MetroButton accept = MetroButton.Create(buttonText);
		accept.OnButtonClicked += () =>
		{
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			onAccept();
		};
		layout.Add(accept);
		AddPopupCloseButton();
		return this;
	}
}
