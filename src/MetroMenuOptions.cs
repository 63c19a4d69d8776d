/*
 * Builds the options screen as a vertical layout split by mass into a status row (0.1), a 4×4
 * button grid (0.8) and a footer (0.8 + 0.1 + 0.1 = 1.0) showing the public ID and version. Each
 * toggle's callback writes its new value into the persistence singleton and returns fresh button
 * content for that state, so the stored setting and the visuals change together. The other buttons
 * either replace this page (stats, credits), push a popup over it (maps, cloud settings), open a
 * mail draft, or hand control to the loading manager. ShowMapsListPopup turns the stored
 * removed-location IDs into checkboxes and writes the unchecked ones back on apply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using P31.Extensions.Localize;
using UnityEngine;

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
		mainMenuBackground.transform.localPosition = new Vector3(0f, 0f, 5f);
		MetroLayout mainLayout = MetroLayout.Create(Direction.vertical);
		Add(mainLayout);
		MetroLayout statusRow = MetroLayout.Create(Direction.horizontal);
		statusRow.SetMass(0.1f);
		mainLayout.Add(statusRow);
		statusRow.Add(MetroStatusBar.Create(AutoSingleton<LevelsManager>.Instance.Current, true, false));
		MetroGrid grid = MetroGrid.Create(4, 4);
		grid.SetMass(0.8f);
		mainLayout.Add(grid);
		PersistenceManager pm = AutoSingleton<PersistenceManager>.Instance;
		this._soundBtn = MetroButtonToggle.Create(pm.SoundsVolume == 1, delegate(bool on)
		{
			pm.SoundsVolume = (on ? 1 : 0);
			PrefabSingleton<GameSoundManager>.Instance.RefreshVolume();
			if (this._soundBtn != null)
			{
				this._soundBtn.SetStyle(on ? MetroStyle.Default : MetroStyle.Locked);
			}
			return MetroSkin.CreateSquareButtonLayout(on ? "txt_optionsSoundOn" : "txt_optionsSoundOff", on ? MenuSpriteID.ICONSOUNDSON : MenuSpriteID.ICONSOUNDSOFF, 1.5f, on ? MetroStyle.SquareButtonLabel : MetroStyle.WhiteSquareButtonLabel);
		}, null, null);
		// Of all the buttons built here, only the sound toggle sets this flag.
		this._soundBtn.IsDefaultNavigatorKey = true;
		this._soundBtn.SetStyle((pm.SoundsVolume == 1) ? MetroStyle.Default : MetroStyle.Locked);
		grid.Add(this._soundBtn);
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
		grid.Add(this._musicBtn);
		// The label key is the same in both states, so only the icon, label style and button style
		// show whether notifications are on.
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
		grid.Add(this._notificationsBtn);
		// Unlike the other toggles, this one never restyles the button. The two states differ only
		// in the sign of the size argument (1.5 or -1.5).
		this._invertedBtn = MetroButtonToggle.Create(pm.UseInvertedControl, delegate(bool on)
		{
			pm.UseInvertedControl = on;
			return MetroSkin.CreateSquareButtonLayout("txt_optionsInvertedControls", MenuSpriteID.ICONINVERTEDMODE, on ? 1.5f : -1.5f, null);
		}, null, null);
		this._invertedBtn.SetStyle(MetroStyle.Default);
		grid.Add(this._invertedBtn);
		MetroButton mapsBtn = MetroSkin.CreateMenuButton("txt_optionsMaps", MenuSpriteID.ICONLOCATIONPLAYLIST, 1.5f, true);
		grid.Add(mapsBtn);
		mapsBtn.OnButtonClicked += delegate
		{
			this.ShowMapsListPopup();
		};
		MetroButton feedbackBtn = MetroSkin.CreateMenuButton("txt_optionsFeedback", MenuSpriteID.ICONFEEDBACK, 1.5f, true);
		grid.Add(feedbackBtn);
		feedbackBtn.OnButtonClicked += delegate
		{
			// The body is the localized text, a separator line, then the public ID, game version,
			// device model and OS; each field label also goes through Localize.
			string body = "txt_feedbackBody".Localize() + "\n\n\n---------------------------\nID: " + AutoSingleton<BackendCloudManager>.Instance.PublicID + "\nVersion: ".Localize() + GameVersion.VERSION + "\nPlatform: ".Localize() + SystemInfo.deviceModel + "\nOS: ".Localize() + SystemInfo.operatingSystem;
			// Subject and body are escaped so the newlines, spaces and any '&' in the body cannot
			// break the mailto query string.
			Application.OpenURL("mailto:feedback@studio.example?subject=" + Uri.EscapeDataString("Extreme Bike Trip Feedback".Localize()) + "&body=" + Uri.EscapeDataString(body));
		};
		MetroButton statsBtn = MetroSkin.CreateMenuButton("txt_optionsStats", MenuSpriteID.ICONSTATS, 1.5f, true);
		grid.Add(statsBtn);
		statsBtn.OnButtonClicked += delegate
		{
			// Stats and credits replace this page, while maps and cloud settings push a popup on
			// top of it.
			AutoSingleton<MetroMenuStack>.Instance.Replace(MetroMenuPage.Create<MetroMenuStats>(), MetroAnimation.slideRight);
		};
		MetroButton tutorialBtn = MetroSkin.CreateMenuButton("txt_optionsTutorial", MenuSpriteID.ICONTUTORIAL, 1.5f, true);
		tutorialBtn.OnButtonClicked += delegate
		{
			// Passing the options page as the next menu brings the player back to this screen once
			// the tutorial ends.
			AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigTutorial(LoadConfigMenu.NextMenuPage.options), false);
		};
		grid.Add(tutorialBtn);
		MetroButton cloudBtn = MetroSkin.CreateMenuButton("txt_cloudSettingsButton", MenuSpriteID.ICONCLOUDON, 1.5f, true);
		cloudBtn.OnButtonClicked += delegate
		{
			AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroPopupCloudSettings>().Setup());
		};
		grid.Add(cloudBtn);
		// On means English and off means French. Any other stored language shows as off, and
		// toggling it then stores French.
		MetroButtonToggle languageBtn = MetroButtonToggle.Create(pm.Language == Language.english, delegate(bool english)
		{
			pm.Language = (english ? Language.english : Language.french);
			return MetroSkin.CreateSquareButtonLayout(english ? "txt_optionsEnglish" : "txt_optionsFrench", (!english) ? MenuSpriteID.ICONFRENCH : MenuSpriteID.ICONENGLISH, 1.75f, null);
		}, null, null);
		// After a language change, the menu is loaded again, returning to options, so that every
		// localized text is rebuilt.
		languageBtn.OnButtonClicked += delegate
		{
			AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.options), false);
		};
		grid.Add(languageBtn);
		MetroButton creditsBtn = MetroSkin.CreateMenuButton("txt_optionsCredits", MenuSpriteID.ICONCREDITS, 1.5f, true);
		creditsBtn.Label.SetColor(Color.black);
		grid.Add(creditsBtn);
		creditsBtn.OnButtonClicked += delegate
		{
			AutoSingleton<MetroMenuStack>.Instance.Replace(MetroMenuPage.Create<MetroMenuCredits>(), MetroAnimation.slideRight);
		};
		MetroLayout footer = MetroLayout.Create(Direction.vertical);
		footer.SetMass(0.1f);
		mainLayout.Add(footer);
		// The "ID : " and "Version : " prefixes are literal and are not localized, unlike the ones
		// in the feedback mail.
		MetroLabel idLabel = MetroLabel.Create("ID : " + AutoSingleton<BackendCloudManager>.Instance.PublicID, null);
		idLabel.SetAlignment(MetroAlign.Right);
		idLabel.SetFont(MetroSkin.FontVerySmall);
		footer.Add(idLabel);
		MetroLabel versionLabel = MetroLabel.Create("Version : " + GameVersion.VERSION, null);
		versionLabel.SetAlignment(MetroAlign.Right);
		versionLabel.SetFont(MetroSkin.FontVerySmall);
		footer.Add(versionLabel);
		base.OnStart();
	}

	/// <summary>
	/// Builds a square layout that uses the login or logout text depending on the flag. Unlike the
	/// toggles, it localizes its keys itself.
	/// </summary>
	private MetroLayout CreateFacebookButton(bool loggedIn)
	{
		return MetroSkin.CreateSquareButtonLayout(loggedIn ? "txt_optionsFacebookLogout".Localize() : "txt_optionsFacebookLogin".Localize(), MenuSpriteID.ICONFACEBOOK, 1.5f, MetroStyle.WhiteSquareButtonLabel);
	}

	/// <summary>
	/// Locations are sorted first, so each checkbox index is its position in sorted order. A box
	/// starts checked unless its ID is in the removed list; for example, with A, B and C stored as
	/// removed [B], only B starts unchecked.
	/// </summary>
	private void ShowMapsListPopup()
	{
		List<MetroWidgetCheckboxListItem> list = new List<MetroWidgetCheckboxListItem>();
		List<Location> allLocations = LocationFactory.GetAllLocations();
		allLocations.Sort();
		ArrayList removedLocations = AutoSingleton<PersistenceManager>.Instance.RemovedLocations;
		int index = 0;
		foreach (Location location in allLocations)
		{
			bool selected = !removedLocations.Contains(location.ID);
			MetroWidgetCheckboxListItem item = MetroWidgetLocationCheckbox.Create(location, index, Color.black, Color.gray, selected);
			list.Add(item);
			index++;
		}
		// Apply rebuilds the removed list from scratch using only the unchecked items. Continuing
		// the example, checking B and unchecking C stores [C], and any stored ID with no matching
		// location is dropped.
		Action onApply = delegate
		{
			ArrayList removed = new ArrayList();
			foreach (MetroWidgetCheckboxListItem item in list)
			{
				if (item != null && !item.IsSelected())
				{
					removed.Add(item.Id);
				}
			}
			AutoSingleton<PersistenceManager>.Instance.RemovedLocations = removed;
		};
		MetroMenuPage page = MetroMenuPage.Create<MetroPopupCheckboxList>().Setup(list, onApply, "txt_optionsMaps", "txt_apply");
		AutoSingleton<MetroMenuStack>.Instance.Push(page, MetroAnimation.popup);
	}
}
