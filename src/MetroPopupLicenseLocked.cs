using System;
using UnityEngine;

/// <summary>
/// Says that a bike needs a higher licence, and sells the player's next licence for the price the
/// Licenses table gives it. A purchase closes the popup, then calls onLicenseBought.
/// </summary>
public class MetroPopupLicenseLocked : MetroPopupPage
{
	public MetroPopupLicenseLocked Setup(Bike bike, Action onLicenseBought)
	{
		LicenseID next = MissionManager.GetCurrentLicenseID() + 1;
		MetroLayout layout = MetroLayout.Create("center", Direction.vertical);
		layout.SetStyle(MetroStyle.DefaultFramed);
		Add(layout);
		layout.Add(MetroLabel.Create("txt_selectBikeLicenseRequired").SetStyle(MetroStyle.UnderlinedCenteredTitle));
		layout.Add(MetroIcon.Create(MissionManager.GetLicenseIconName(bike.BikeConfig.LicenseID), 2f));
		layout.Add(MetroLabel.Create("txt_licenseLockedMsg".Localize().Wrap(30)).SetStyle(MetroStyle.PopupMsg).SetMass(2f));
		layout.Add(MetroButtonBuy.Create("txt_buy", Database.LicensesDB.GetConfig(next).Price, () =>
		{
			MissionManager.UnlockLicense(next);
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			onLicenseBought();
		}));
		AddPopupCloseButton();
		return this;
	}
}
