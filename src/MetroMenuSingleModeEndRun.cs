/*
 * Runs the end-of-run results screen for single mode. SetupMiddleLayout and SetupBottomLayout
 * build the widgets hidden or in their pre-run state. ShowDataCR then reveals the results in a
 * fixed order: distance count-up, new-best banner, star doubler, XP bar, tutorials and mission
 * progress. At the end it turns the Skip button into Retry and shows the multiplayer and bike shop
 * buttons. The _skip flag cuts each animation short. The _isPopupShown flag holds the sequence
 * until the open popup closes, so level-up, tutorial and mission reward popups appear one at a
 * time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MetroMenuSingleModeEndRun : MetroMenuEndRun
{
	private MetroLabel _distanceLbl = null;
	private MetroLabel _best = null;
	private MetroLabel _starsLbl = null;
	private MetroIcon _starsDoublerIcon = null;
	private MetroButton _mpBtn = null;
	private MetroButton _bikeShopBtn = null;
	private MetroIcon _lockIcon = null;
	/// <summary>
	/// Kept so that OnLevelUp can remove the locked-popup handler when multiplayer unlocks during
	/// this screen.
	/// </summary>
	private Action _lockedFunc = null;
	/// <summary>
	/// Holds the results banner, the new-high-score icon and the distance label. The banner parts
	/// are hidden at build time and all of its children are activated when the distance beats the
	/// previous best.
	/// </summary>
	private MetroSpacer _newBestScoreBackground = null;
	private MetroPanelMissions _missionWnd = null;

	protected override void SetupMiddleLayout(MetroLayout middle)
	{
		MetroLayout column = MetroLayout.Create(Direction.vertical);
		middle.Add(column);
		MetroLayout resultsRow = MetroLayout.Create(Direction.horizontal);
		resultsRow.SetMass(0.4f);
		column.Add(resultsRow);
		MetroLayout resultsLayout = MetroLayout.Create(Direction.horizontal);
		resultsLayout.SetMass(0.25f);
		resultsRow.Add(resultsLayout);
		resultsLayout.Add(MetroSpacer.Create(0.3f));
		MetroLayout scoreColumn = MetroLayout.Create(Direction.vertical);
		scoreColumn.SetMass(0.4f);
		resultsLayout.Add(scoreColumn);
		scoreColumn.Add(MetroSpacer.Create(0.15f));
		this._newBestScoreBackground = MetroSpacer.Create(0.2f);
		scoreColumn.Add(this._newBestScoreBackground);
		MetroGlue banner = MetroGlue.Create(Direction.horizontal);
		MetroIcon bannerResults01 = MetroIcon.Create(GameSpriteID.BANNERRESULTS01, 1.5f);
		bannerResults01.SetOffset(new Vector3(-12f, 0f, 0f));
		banner.Add(bannerResults01);
		MetroIcon bannerResults02 = MetroIcon.Create(GameSpriteID.BANNERRESULTS02, 1.5f);
		bannerResults02.SetOffset(new Vector3(-12f, 0f, 0f));
		banner.Add(bannerResults02);
		this._newBestScoreBackground.Add(banner);
		// English gets its own sprite, and every other language uses the FR sprite.
		MetroIcon newHighScoreIcon = MetroIcon.Create((AutoSingleton<PersistenceManager>.Instance.Language == UserLanguage.EN) ? GameSpriteID.ICONNEWHIGHSCOREEN : GameSpriteID.ICONNEWHIGHSCOREFR, 1.5f);
		newHighScoreIcon.SetOffset(new Vector3(-10f, 0f, 0f));
		this._newBestScoreBackground.Add(newHighScoreIcon);
		// Only the banner parts added so far are hidden; the distance label is added after this
		// loop, so it stays visible from the start.
		foreach (MetroWidget bannerPart in this._newBestScoreBackground.GetChilds())
		{
			bannerPart.SetActive(false);
		}
		this._distanceLbl = MetroLabel.Create(string.Empty, null);
		this._distanceLbl.SetStyle(MetroStyle.CenteredTitle);
		this._distanceLbl.SetMass(0.35f);
		this._distanceLbl.SetFont(MetroSkin.FontVeryBig);
		this._distanceLbl.SetOffset(new Vector3(0f, 0f, -0.3f));
		this._newBestScoreBackground.Add(this._distanceLbl);
		MetroLayout socialColumn = MetroLayout.Create(Direction.vertical);
		socialColumn.SetMass(0.3f);
		resultsLayout.Add(socialColumn);
		socialColumn.Add(MetroSpacer.Create(0.25f));
		// Adds nothing unless the player is signed in to Play Games, leaving only the two spacers
		// in the column.
		this.ShowSocialButtons(socialColumn);
		socialColumn.Add(MetroSpacer.Create(0.25f));
		scoreColumn.Add(MetroSpacer.Create(0.05f));
		MetroLayout bestRow = MetroLayout.Create(Direction.horizontal);
		bestRow.SetMass(0.3f);
		scoreColumn.Add(bestRow);
		// Starts with the previous best; ShowDataCR replaces it with the new distance when that is
		// higher.
		this._best = MetroLabel.Create(string.Format("txt_endRunBest".Localize(), this._previousBest), null);
		this._best.SetStyle(MetroStyle.SubTitle);
		this._best.AddOutline();
		this._best.SetMass(0.45f);
		bestRow.Add(this._best);
		this._best.SetAlignment(MetroAlign.Right);
		this._best.SetColor(Color.white);
		bestRow.Add(MetroSpacer.Create(0.1f));
		MetroLayout starsRow = MetroLayout.Create(Direction.horizontal);
		starsRow.SetMass(0.45f);
		bestRow.Add(starsRow);
		MetroIcon starsIcon = MetroIcon.Create(MenuSpriteID.ICONSTARS, 1.25f);
		starsIcon.SetMass(0.075f);
		starsRow.Add(starsIcon);
		this._starsLbl = MetroLabel.Create(string.Format("{0}", this._stars.ToString()), null);
		this._starsLbl.SetStyle(MetroStyle.SubTitle);
		this._starsLbl.AddOutline();
		this._starsLbl.SetMass(0.4f);
		starsRow.Add(this._starsLbl);
		this._starsLbl.SetAlignment(MetroAlign.Left);
		this._starsLbl.SetColor(Color.white);
		this._starsLbl.AlignmentOffset = 0.5f;
		// The x2 icon exists only when the star doubler item is known; otherwise a spacer with the
		// same 0.7 mass keeps the row laid out the same way.
		if (AutoSingleton<LootManager>.Instance.KnowsItem(LootItemFactory.Create("starDoubler")))
		{
			this._starsDoublerIcon = MetroIcon.Create(GameSpriteID.X2, 1f);
			this._starsDoublerIcon.SetMass(0.7f);
			starsRow.Add(this._starsDoublerIcon);
			// A wider offset clears longer star counts: 499 stars gives 1, 500 or more gives 1.5.
			this._starsDoublerIcon.AlignmentOffset = ((this._stars < 500) ? 1f : 1.5f);
			this._starsDoublerIcon.SetAlignment(MetroAlign.Left);
			this._starsDoublerIcon.SetActive(false);
		}
		else
		{
			starsRow.Add(MetroSpacer.Create(0.7f));
		}
		MetroLayout missionsRow = MetroLayout.Create(Direction.horizontal);
		missionsRow.SetMass(0.6f);
		column.Add(missionsRow);
		// The panel starts from the missions and stamps held before the run, so ShowDataCR can
		// animate the progress made during it.
		this._missionWnd = MetroPanelMissions.Create(this._previousMissions, this._bike, this._previousStamps, true);
		this._missionWnd.SetPadding(1.5f, 1f);
		missionsRow.Add(this._missionWnd);
		missionsRow.Add(MetroPanelLeaderboards.Create());
	}

	private void ShowSocialButtons(MetroLayout layout)
	{
		if (PlayGameServices.isSignedIn())
		{
			MetroButton achievements = MetroSkin.CreateMenuButton("txt_googleAchievements", GameSpriteID.ICONGOOGLEPLAYWHITE, 1.25f, false);
			achievements.SetStyle(MetroStyle.GooglePlay);
			achievements.SetMass(2f);
			achievements.SetPadding(0.5f, 0.75f);
			achievements.Label.AlignmentOffset = 1.5f;
			achievements.OnButtonClicked += new Action(PlayGameServices.showAchievements);
			layout.Add(achievements);
			MetroButton leaderboards = MetroSkin.CreateMenuButton("txt_googleLeaderboards", GameSpriteID.ICONGOOGLEPLAYGREY, 1.25f, false);
			leaderboards.SetStyle(MetroStyle.GooglePlay);
			leaderboards.SetMass(2f);
			leaderboards.SetPadding(0.5f, 0.75f);
			leaderboards.Label.AlignmentOffset = 1.5f;
			leaderboards.OnButtonClicked += new Action(PlayGameServices.showLeaderboards);
			layout.Add(leaderboards);
		}
	}

	protected override void SetupBottomLayout(MetroLayout bottom)
	{
		// The multiplayer button exists only when MODE_ENABLED is 1 (1 when unset); otherwise
		// _mpBtn stays null, and later code checks for that.
		if (Database.KeyValuesDB.Get<int>(MULTIPLAYER.MODE_ENABLED, 1) == 1)
		{
			this._mpBtn = MetroSkin.CreateMenuButton("txt_multiplayer", MenuSpriteID.ICONMULTIPLAYER, 1.5f, false);
			this._mpBtn.SetActive(false);
			this._mpBtn.Label.AlignmentOffset = 1f;
			bottom.Add(this._mpBtn);
			// Uses the level from before the run. With the default unlock level 3, a previous
			// level of 2 gets the lock icon and message popup, while level 3 goes straight to the
			// lobby.
			if (this._previousLevel.Value < Database.KeyValuesDB.Get<int>(MULTIPLAYER.UNLOCK_LEVEL, 3))
			{
				// Assigns the handler to _lockedFunc and subscribes it in one expression, so it
				// can be unsubscribed later.
				this._mpBtn.OnButtonClicked += this._lockedFunc = delegate
				{
					MetroPopupMessage page = MetroMenuPage.Create<MetroPopupMessage>().Setup("txt_multiplayerLockedTitle", "txt_multiplayerLockedMsg");
					AutoSingleton<MetroMenuStack>.Instance.Push(page, MetroAnimation.popup);
				};
				MetroLayout lockRow = MetroLayout.Create(Direction.horizontal);
				this._mpBtn.Add(lockRow);
				lockRow.Add(MetroSpacer.Create(0.75f));
				MetroLayout lockColumn = MetroLayout.Create(Direction.vertical);
				lockColumn.SetMass(0.25f);
				lockRow.Add(lockColumn);
				this._lockIcon = MetroIcon.Create(MenuSpriteID.ICONLOCK, 1.5f);
				this._lockIcon.SetMass(0.25f);
				lockColumn.Add(this._lockIcon);
				lockColumn.Add(MetroSpacer.Create(0.75f));
			}
			else
			{
				this._mpBtn.OnButtonClicked += delegate
				{
					this.GoToMultiplayerFunc();
				};
			}
		}
		this._bikeShopBtn = MetroSkin.CreateMenuButton("txt_endRunBikeShop", MenuSpriteID.ICONCHANGEBIKE, 1.5f, false);
		this._bikeShopBtn.OnButtonClicked += delegate
		{
			this.GoToBikeShopFunc();
		};
		this._bikeShopBtn.Label.AlignmentOffset = 0.5f;
		// Counts locked bikes the player can afford whose license ID does not exceed the current
		// one; for example, two such bikes show a badge reading 2, and none shows no badge.
		int count = AutoSingleton<BikesManager>.Instance.GetLockedBikes().FindAll((Bike b) => AutoSingleton<LootManager>.Instance.CanAfford(b.BikeConfig.Price) && b.BikeConfig.LicenseID <= MissionManager.GetCurrentLicenseID()).Count;
		if (count > 0)
		{
			this._bikeShopBtn.Add(MetroBadge.Create(count.ToString(), MenuSpriteID.ICONITEMPURCHASEDSMALL, false, 1.5f));
		}
		// Hidden until ShowDataCR finishes, like the multiplayer button.
		this._bikeShopBtn.SetActive(false);
		bottom.Add(this._bikeShopBtn);
		// Starts as Skip, bound to Escape; ShowDataCR rebinds it to Retry once every step is done.
		this._actionBtn = MetroSkin.CreateMenuButton("txt_endRunSkip", MenuSpriteID.ICONSKIP, 1.5f, false);
		this._actionBtn.AddSpecialKey(KeyCode.Escape);
		this._actionBtn.SetStyle(MetroStyle.Highlight);
		this._actionBtn.OnButtonClicked += new Action(this.SkipFunc);
		this._actionBtn.Label.AlignmentOffset = 1f;
		bottom.Add(this._actionBtn);
	}

	private void RetryFunc()
	{
		AutoSingleton<LoadingManager>.Instance.Reload();
	}

	private void GoToBikeShopFunc()
	{
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.singlePlayerBikeSelection), false);
	}

	private void GoToMultiplayerFunc()
	{
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.multiplayerLobby), false);
	}

	protected override IEnumerator ShowDataCR()
	{
		// The handlers are subscribed before any animation starts, so level-ups during the XP fill
		// and full mission progress are not missed.
		this._statusBar.XPWidget.OnLevelUp += new Action<int, Action<Level>>(this.OnLevelUp);
		this._missionWnd.OnProgressFull += new Action(this.OnMissionProgressFull);
		yield return new WaitForSeconds(0.4f);
		Duration duration = new Duration(1f);
		PrefabSingleton<GameSoundManager>.Instance.StartLoopingSound(GameSoundManager.LoopingSound.Beep);
		while (!duration.IsDone())
		{
			if (this._skip)
			{
				break;
			}
			// Counts up over one second; for example, a 1200 m run at Value01 0.5 shows 600 m.
			// After the loop the exact distance is always written, even when skipped.
			int currentDistance = Mathf.RoundToInt(Mathf.Lerp(0f, (float)this._distance, duration.Value01()));
			this._distanceLbl.SetText(currentDistance + " m", null);
			yield return null;
		}
		PrefabSingleton<GameSoundManager>.Instance.StopLoopingSound();
		this._distanceLbl.SetText(this._distance + " m", null);
		// A distance equal to the previous best does not count as a new best.
		if (this._distance > this._previousBest)
		{
			this._best.SetText(string.Format("txt_endRunBest".Localize(), this._distance), null);
			foreach (MetroWidget bannerPart in this._newBestScoreBackground.GetChilds())
			{
				bannerPart.SetActive(true);
			}
		}
		yield return null;
		// The doubled value appears only when the icon's scale animation completes; for example,
		// 15 stars becomes 30. Zero stars skips the doubler.
		if (AutoSingleton<LootManager>.Instance.KnowsItem(LootItemFactory.Create("starDoubler")) && this._stars > 0)
		{
			int doubledStars = this._stars * 2;
			this._starsDoublerIcon.SetActive(true);
			base.StartCoroutine(base.BerpFromTo(this._starsDoublerIcon, 7f, 1f, delegate
			{
				this._starsLbl.SetText(doubledStars.ToString(), null);
			}));
		}
		yield return null;
		this._statusBar.XPWidget.SetNewValue(AutoSingleton<LevelsManager>.Instance.Current);
		// Including _skip in the condition lets a skip that is already set enter the loop and jump
		// the XP bar straight to its final value.
		while (this._statusBar.XPWidget.IsAnimating || this._skip)
		{
			if (this._skip)
			{
				this._statusBar.XPWidget.EndAnimation(this._previousLevel, AutoSingleton<LevelsManager>.Instance.Current);
				break;
			}
			yield return null;
		}
		yield return null;
		// Waits for any level-up popup opened during the XP fill.
		while (this._isPopupShown || this._statusBar.XPWidget.IsAnimating)
		{
			yield return null;
		}
		// The tutorials are offered one at a time, and each wait lets the popup opened by the
		// previous HandleTutorial call close first.
		this.HandleTutorial(TutorialType.firstCanPowerup);
		while (this._isPopupShown)
		{
			yield return null;
		}
		this.HandleTutorial(TutorialType.firstOverdrivePowerup);
		while (this._isPopupShown)
		{
			yield return null;
		}
		this.HandleTutorial(TutorialType.firstSpringPowerup);
		while (this._isPopupShown)
		{
			yield return null;
		}
		// New missions are the bike's current missions that were not present before the run; they
		// are passed so the panel can animate their arrival.
		List<Mission> newMissions = new List<Mission>();
		foreach (Mission m in this._bike.CurrentMissions)
		{
			if (!this._previousMissions.Contains(m))
			{
				newMissions.Add(m);
			}
		}
		this._missionWnd.StartAnim(this._bike, newMissions);
		// The wait goes on while a popup is open, such as the mission reward popup that pauses the
		// panel.
		while (this._missionWnd.IsAnimating || this._isPopupShown || this._skip)
		{
			if (this._skip)
			{
				this._missionWnd.StopAnim(this._bike, newMissions);
				break;
			}
			yield return null;
		}
		this.HandleTutorial(TutorialType.slamming);
		yield return null;
		while (this._isPopupShown)
		{
			yield return null;
		}
		// The Skip handler is swapped for Retry, the action button's special key is set to None,
		// and Escape is given to the bike shop button.
		this._actionBtn.OnButtonClicked -= new Action(this.SkipFunc);
		this._actionBtn.OnButtonClicked += new Action(this.RetryFunc);
		this._actionBtn.AddSpecialKey(KeyCode.None);
		this._actionBtn.Label.SetText("txt_endRunRetry", null);
		if (this._mpBtn != null)
		{
			this._mpBtn.SetActive(true);
			this._mpBtn.Label.SetFont(MetroSkin.FontSmall);
		}
		this._bikeShopBtn.SetActive(true);
		this._bikeShopBtn.AddSpecialKey(KeyCode.Escape);
		this._bikeShopBtn.Label.SetFont(MetroSkin.FontSmall);
		yield return null;
	}

	/// <summary>
	/// Sets _isPopupShown only when the tutorial is actually shown, and its close action clears it
	/// again. Closing the slamming tutorial also loads bike selection.
	/// </summary>
	private void HandleTutorial(TutorialType type)
	{
		if (AutoSingleton<TutorialManager>.Instance.IsTutorialActive(type))
		{
			Action hideTutorialAction = delegate
			{
				this._isPopupShown = false;
				if (type == TutorialType.slamming)
				{
					AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.singlePlayerBikeSelection), false);
				}
			};
			if (AutoSingleton<TutorialManager>.Instance.MaybeShowTutorial(type, hideTutorialAction, true))
			{
				this._isPopupShown = true;
			}
		}
	}

	/// <summary>
	/// Unlocks the multiplayer button only when the new level equals the unlock level exactly: it
	/// drops the lock icon and replaces the locked-popup handler with the lobby load.
	/// </summary>
	protected override void OnLevelUp(int level, Action<Level> handledFunc)
	{
		base.OnLevelUp(level, handledFunc);
		if (level == Database.KeyValuesDB.Get<int>(MULTIPLAYER.UNLOCK_LEVEL, 3) && this._mpBtn != null)
		{
			this._mpBtn.Remove(this._lockIcon).Destroy();
			this._mpBtn.SetStyle(MetroStyle.Highlight);
			this._mpBtn.OnButtonClicked -= this._lockedFunc;
			this._mpBtn.OnButtonClicked += new Action(this.GoToMultiplayerFunc);
			this._mpBtn.Reflow();
		}
	}

	/// <summary>
	/// Pauses the mission panel while the reward popup is open; closing the popup hands the rewards
	/// on and resumes the panel, so ShowDataCR's mission wait continues.
	/// </summary>
	private void OnMissionProgressFull()
	{
		this._missionWnd.PauseAnim();
		List<Reward> rewards = AutoSingleton<MissionManager>.Instance.GetReward(false);
		MetroPopupPage popup = MetroMenuPage.Create<MetroPopupRewards>().Setup("txt_popupRewardsMissionsTitle", string.Format("txt_popupRewardsMissionsDescr".Localize(), MissionManager.GetStampProgressCeiling()), rewards, delegate
		{
			this.ClosePopup();
			this.HandleRewards(rewards);
			this._missionWnd.ResumeAnim();
		}, null);
		PrefabSingleton<GameSoundManager>.Instance.PlayLevelUpSound();
		this.ShowPopup(popup);
	}
}
