using System;
using System.Collections;
using System.Collections.Generic;
using P31.Extensions.Localize;
using UnityEngine;

/// <summary>
/// Options page: a status bar row, a 4x4 grid of toggles and menu buttons, and a footer with the
/// player ID and game version.
/// </summary>
public class MetroMenuOptions : MetroMenuPage
{
	private MetroButton _soundBtn;
	private MetroButton _musicBtn;
	private MetroButton _invertedBtn;
	private MetroButton _notificationsBtn;
	private MetroButton _everyplayBtn;
	
	protected override void OnStart()
	{
		MetroQuad mainMenuBackground = MetroSkin.GetMainMenuBackground(transform);
		// Pushes the background to z = 5 so the layout widgets draw in front of it.
		mainMenuBackground.transform.localPosition = new Vector3(0f, 0f, 5f);
		MetroLayout metroLayout = MetroLayout.Create(Direction.vertical);
		Add(metroLayout);
		MetroLayout metroLayout2 = MetroLayout.Create(Direction.horizontal);
		// Masses 0.1 + 0.8 + 0.1 split the page height between status bar, grid and footer.
		metroLayout2.SetMass(0.1f);
		metroLayout.Add(metroLayout2);
		metroLayout2.Add(MetroStatusBar.Create(AutoSingleton<LevelsManager>.Instance.Current, true, false));
		MetroGrid metroGrid = MetroGrid.Create(4, 4);
		metroGrid.SetMass(0.8f);
		metroLayout.Add(metroGrid);
		PersistenceManager pm = AutoSingleton<PersistenceManager>.Instance;
		// Volume is stored as 0 or 1 only, so any other stored value shows the toggle as off.
		this._soundBtn = MetroButtonToggle.Create(pm.SoundsVolume == 1, delegate(bool on)
		{
			pm.SoundsVolume = (on ? 1 : 0);
			PrefabSingleton<GameSoundManager>.Instance.RefreshVolume();
			// The callback can run inside Create, before the field is assigned, so the null check
			// skips styling on that first call and the style is set right after Create.
			if (this._soundBtn != null)
			{
				this._soundBtn.SetStyle(on ? MetroStyle.Default : MetroStyle.Locked);
			}
			return MetroSkin.CreateSquareButtonLayout(on ? "txt_optionsSoundOn" : "txt_optionsSoundOff", on ? MenuSpriteID.ICONSOUNDSON : MenuSpriteID.ICONSOUNDSOFF, 1.5f, on ? MetroStyle.SquareButtonLabel : MetroStyle.WhiteSquareButtonLabel);
		}, null, null);
		// The sound toggle takes default focus for key or controller navigation.
		this._soundBtn.IsDefaultNavigatorKey = true;
		// Sets the initial style here because the callback's own SetStyle is skipped while the
		// field is still null.
		this._soundBtn.SetStyle((pm.SoundsVolume == 1) ? MetroStyle.Default : MetroStyle.Locked);
		metroGrid.Add(this._soundBtn);
		this._musicBtn = MetroButtonToggle.Create(pm.MusicVolume == 1, delegate(bool on)
		{
			pm.MusicVolume = (on ? 1 : 0);
			PrefabSingleton<MusicManager>.Instance.RefreshVolume();
			if (this._musicBtn != null)
			{
				this._musicBtn.SetStyle(on ? MetroStyle.Default : MetroStyle.Locked);
			}
			return MetroSkin.CreateSquareButtonLayout(on ? "txt_optionsMusicOn" : "txt_optionsMusicOff", on ? MenuSpriteID.ICONMUSICON : MenuSpriteID.ICONMUSICOFF, 1.5f, on ? MetroStyle.SquareButtonLabel : MetroStyle.WhiteSquareButtonLabel);
		}, null, null);
		this._musicBtn.SetStyle((pm.MusicVolume == 1) ? MetroStyle.Default : MetroStyle.Locked);
		metroGrid.Add(this._musicBtn);
		this._notificationsBtn = MetroButtonToggle.Create(AutoSingleton<PersistenceManager>.Instance.UseNotifications, delegate(bool on)
		{
			AutoSingleton<PersistenceManager>.Instance.UseNotifications = on;
			if (this._notificationsBtn != null)
			{
				this._notificationsBtn.SetStyle(on ? MetroStyle.Default : MetroStyle.Locked);
			}
			return MetroSkin.CreateSquareButtonLayout("txt_optionsNotifications", on ? MenuSpriteID.ICONNOTIFICATIONSON : MenuSpriteID.ICONNOTIFICATIONSOFF, 1.5f, on ? MetroStyle.SquareButtonLabel : MetroStyle.WhiteSquareButtonLabel);
		}, null, null);
		this._notificationsBtn.SetStyle(AutoSingleton<PersistenceManager>.Instance.UseNotifications ? MetroStyle.Default : MetroStyle.Locked);
		metroGrid.Add(this._notificationsBtn);
		// Inverted controls keep the default style in both states; a negative icon scale of -1.5
		// mirrors the icon to show the inverted state.
		this._invertedBtn = MetroButtonToggle.Create(pm.UseInvertedControl, delegate(bool on)
		{
			pm.UseInvertedControl = on;
			return MetroSkin.CreateSquareButtonLayout("txt_optionsInvertedControls", MenuSpriteID.ICONINVERTEDMODE, on ? 1.5f : -1.5f, null);
		}, null, null);
		this._invertedBtn.SetStyle(MetroStyle.Default);
		metroGrid.Add(this._invertedBtn);
		MetroButton metroButton = MetroSkin.CreateMenuButton("txt_optionsMaps", MenuSpriteID.ICONLOCATIONPLAYLIST, 1.5f, true);
		metroGrid.Add(metroButton);
		metroButton.OnButtonClicked += delegate
		{
			this.ShowMapsListPopup();
		};
		MetroButton metroButton2 = MetroSkin.CreateMenuButton("txt_optionsFeedback", MenuSpriteID.ICONFEEDBACK, 1.5f, true);
		metroGrid.Add(metroButton2);
		metroButton2.OnButtonClicked += delegate
		{
			// The body carries the public ID, version, device model and OS so a report can be
			// matched to a player and device.
			string str = "txt_feedbackBody".Localize() + "\n\n\n---------------------------\nID: " + AutoSingleton<BackendCloudManager>.Instance.PublicID + "\nVersion: ".Localize() + GameVersion.VERSION + "\nPlatform: ".Localize() + SystemInfo.deviceModel + "\nOS: ".Localize() + SystemInfo.operatingSystem;
			Application.OpenURL("mailto:feedback@studio.example?subject=" + Uri.EscapeDataString("Extreme Bike Trip Feedback".Localize()) + "&body=" + Uri.EscapeDataString(str));
		};
		MetroButton metroButton3 = MetroSkin.CreateMenuButton("txt_optionsStats", MenuSpriteID.ICONSTATS, 1.5f, true);
		metroGrid.Add(metroButton3);
		metroButton3.OnButtonClicked += delegate
		{
			AutoSingleton<MetroMenuStack>.Instance.Replace(MetroMenuPage.Create<MetroMenuStats>(), MetroAnimation.slideRight);
		};
		MetroButton metroButton4 = MetroSkin.CreateMenuButton("txt_optionsTutorial", MenuSpriteID.ICONTUTORIAL, 1.5f, true);
		// Starting the tutorial loads a new scene and asks to come back to this options page
		// afterwards.
		metroButton4.OnButtonClicked += delegate
		{
			AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigTutorial(LoadConfigMenu.NextMenuPage.options), false);
		};
		metroGrid.Add(metroButton4);
		MetroButton metroButton5 = MetroSkin.CreateMenuButton("txt_cloudSettingsButton", MenuSpriteID.ICONCLOUDON, 1.5f, true);
		metroButton5.OnButtonClicked += delegate
		{
			AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroPopupCloudSettings>().Setup());
		};
		metroGrid.Add(metroButton5);
		// Only English and French are offered; a toggle that is off means French.
		MetroButtonToggle metroButtonToggle = MetroButtonToggle.Create(pm.Language == Language.english, delegate(bool english)
		{
			pm.Language = (english ? Language.english : Language.french);
			return MetroSkin.CreateSquareButtonLayout(english ? "txt_optionsEnglish" : "txt_optionsFrench", (!english) ? MenuSpriteID.ICONFRENCH : MenuSpriteID.ICONENGLISH, 1.75f, null);
		}, null, null);
		// Changing language reloads the menu, reopening on options, so every localized label is
		// rebuilt.
		metroButtonToggle.OnButtonClicked += delegate
		{
			AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.options), false);
		};
		metroGrid.Add(metroButtonToggle);
		MetroButton metroButton6 = MetroSkin.CreateMenuButton("txt_optionsCredits", MenuSpriteID.ICONCREDITS, 1.5f, true);
		metroButton6.Label.SetColor(Color.black);
		metroGrid.Add(metroButton6);
		metroButton6.OnButtonClicked += delegate
		{
			AutoSingleton<MetroMenuStack>.Instance.Replace(MetroMenuPage.Create<MetroMenuCredits>(), MetroAnimation.slideRight);
		};
		MetroLayout metroLayout3 = MetroLayout.Create(Direction.vertical);
		metroLayout3.SetMass(0.1f);
		metroLayout.Add(metroLayout3);
		MetroLabel metroLabel = MetroLabel.Create("ID : " + AutoSingleton<BackendCloudManager>.Instance.PublicID, null);
		metroLabel.SetAlignment(MetroAlign.Right);
		metroLabel.SetFont(MetroSkin.FontVerySmall);
		metroLayout3.Add(metroLabel);
		MetroLabel metroLabel2 = MetroLabel.Create("Version : " + GameVersion.VERSION, null);
		metroLabel2.SetAlignment(MetroAlign.Right);
		metroLabel2.SetFont(MetroSkin.FontVerySmall);
		metroLayout3.Add(metroLabel2);
		base.OnStart();
	}

	private MetroLayout CreateFacebookButton(bool loggedIn)
	{
		return MetroSkin.CreateSquareButtonLayout(loggedIn ? "txt_optionsFacebookLogout".Localize() : "txt_optionsFacebookLogin".Localize(), MenuSpriteID.ICONFACEBOOK, 1.5f, MetroStyle.WhiteSquareButtonLabel);
	}

	private void ShowMapsListPopup()
	{
		// Builds one checkbox per location in sorted order, checked unless the player has removed
		// it.
		List<MetroWidgetCheckboxListItem> list = new List<MetroWidgetCheckboxListItem>();
		List<Location> allLocations = LocationFactory.GetAllLocations();
		allLocations.Sort();
		ArrayList removedLocations = AutoSingleton<PersistenceManager>.Instance.RemovedLocations;
		// Running index passed to each item, matching its position in the sorted list.
		int num = 0;
		foreach (Location location in allLocations)
		{
			bool selected = !removedLocations.Contains(location.ID);
			MetroWidgetCheckboxListItem item = MetroWidgetLocationCheckbox.Create(location, num, Color.black, Color.gray, selected);
			list.Add(item);
			num++;
		}
		// Apply rebuilds the removed list from scratch from the unchecked items, so locations that
		// are checked again leave it.
		Action onApply = delegate
		{
			ArrayList arrayList = new ArrayList();
			foreach (MetroWidgetCheckboxListItem metroWidgetCheckboxListItem in list)
			{
				if (metroWidgetCheckboxListItem != null && !metroWidgetCheckboxListItem.IsSelected())
				{
					arrayList.Add(metroWidgetCheckboxListItem.Id);
				}
			}
			// Replaces the stored list rather than adding to it; with every box checked it becomes
			// empty.
			AutoSingleton<PersistenceManager>.Instance.RemovedLocations = arrayList;
		};
		MetroMenuPage page = MetroMenuPage.Create<MetroPopupCheckboxList>().Setup(list, onApply, "txt_optionsMaps", "txt_apply");
		AutoSingleton<MetroMenuStack>.Instance.Push(page, MetroAnimation.popup);
	}
}
