using System;
using UnityEngine;

/// <summary>
/// Tells the player of the licence they just reached; its button closes it and then calls onClose.
/// </summary>
public class MetroPopupLicenseUp : MetroPopupPage
{
	public MetroPopupPage Setup(LicenseID license, Action onClose, GameMode mode)
	{
		MetroLayout layout = MetroLayout.Create("center", Direction.vertical);
		layout.SetStyle(MetroStyle.DefaultFramed);
		Add(layout);
		layout.Add(MetroLabel.Create("txt_licenseUpTitle").SetStyle(MetroStyle.UnderlinedCenteredTitle));
		layout.Add(MetroIcon.Create(MissionManager.GetLicenseIconName(license), 2f).SetMass(2f));

		MetroButton button = MetroButton.Create("txt_continue");
		button.OnButtonClicked += () =>
		{
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			onClose();
		};
		layout.Add(button);
		return this;
	}
}
