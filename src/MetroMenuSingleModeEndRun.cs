using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// End-of-run screen for single player. ShowDataCR plays the results in a fixed order and only then
/// swaps skip for retry and reveals the bike shop and multiplayer buttons.
/// </summary>
public class MetroMenuSingleModeEndRun : MetroMenuEndRun
{
	private MetroLabel _distanceLbl = null;
	private MetroLabel _best = null;
	private MetroLabel _starsLbl = null;
	private MetroIcon _starsDoublerIcon = null;
	private MetroButton _mpBtn = null;
	private MetroButton _bikeShopBtn = null;
	private MetroIcon _lockIcon = null;
	private Action _lockedFunc = null;
	private MetroSpacer _newBestScoreBackground = null;
	private MetroPanelMissions _missionWnd = null;

	protected override void SetupMiddleLayout(MetroLayout middle)
	{
		MetroLayout metroLayout = MetroLayout.Create(Direction.vertical);
		middle.Add(metroLayout);
		MetroLayout metroLayout2 = MetroLayout.Create(Direction.horizontal);
		metroLayout2.SetMass(0.4f);
		metroLayout.Add(metroLayout2);
		MetroLayout metroLayout3 = MetroLayout.Create(Direction.horizontal);
		metroLayout3.SetMass(0.25f);
		metroLayout2.Add(metroLayout3);
		metroLayout3.Add(MetroSpacer.Create(0.3f));
		MetroLayout metroLayout4 = MetroLayout.Create(Direction.vertical);
		metroLayout4.SetMass(0.4f);
		metroLayout3.Add(metroLayout4);
		metroLayout4.Add(MetroSpacer.Create(0.15f));
		// The new-best banner also holds the distance label, so the distance stays visible while
		// the banner is hidden; it is shown only on a new best.
		this._newBestScoreBackground = MetroSpacer.Create(0.2f);
		metroLayout4.Add(this._newBestScoreBackground);
		MetroGlue metroGlue = MetroGlue.Create(Direction.horizontal);
		MetroIcon metroIcon = MetroIcon.Create(GameSpriteID.BANNERRESULTS01, 1.5f);
		metroIcon.SetOffset(new Vector3(-12f, 0f, 0f));
		metroGlue.Add(metroIcon);
		MetroIcon metroIcon2 = MetroIcon.Create(GameSpriteID.BANNERRESULTS02, 1.5f);
		metroIcon2.SetOffset(new Vector3(-12f, 0f, 0f));
		metroGlue.Add(metroIcon2);
		this._newBestScoreBackground.Add(metroGlue);
		MetroIcon metroIcon3 = MetroIcon.Create((AutoSingleton<PersistenceManager>.Instance.Language == UserLanguage.EN) ? GameSpriteID.ICONNEWHIGHSCOREEN : GameSpriteID.ICONNEWHIGHSCOREFR, 1.5f);
		metroIcon3.SetOffset(new Vector3(-10f, 0f, 0f));
		this._newBestScoreBackground.Add(metroIcon3);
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
		MetroLayout metroLayout5 = MetroLayout.Create(Direction.vertical);
		metroLayout5.SetMass(0.3f);
		metroLayout3.Add(metroLayout5);
		metroLayout5.Add(MetroSpacer.Create(0.25f));
		this.ShowSocialButtons(metroLayout5);
		metroLayout5.Add(MetroSpacer.Create(0.25f));
		metroLayout4.Add(MetroSpacer.Create(0.05f));
		MetroLayout metroLayout6 = MetroLayout.Create(Direction.horizontal);
		metroLayout6.SetMass(0.3f);
		metroLayout4.Add(metroLayout6);
		this._best = MetroLabel.Create(string.Format("txt_endRunBest".Localize(), this._previousBest), null);
		this._best.SetStyle(MetroStyle.SubTitle);
		this._best.AddOutline();
		this._best.SetMass(0.45f);
		metroLayout6.Add(this._best);
		this._best.SetAlignment(MetroAlign.Right);
		this._best.SetColor(Color.white);
		metroLayout6.Add(MetroSpacer.Create(0.1f));
		MetroLayout metroLayout7 = MetroLayout.Create(Direction.horizontal);
		metroLayout7.SetMass(0.45f);
		metroLayout6.Add(metroLayout7);
		MetroIcon metroIcon4 = MetroIcon.Create(MenuSpriteID.ICONSTARS, 1.25f);
		metroIcon4.SetMass(0.075f);
		metroLayout7.Add(metroIcon4);
		// Shows the undoubled count; the doubled value is written at the end of the doubler
		// animation.
		this._starsLbl = MetroLabel.Create(string.Format("{0}", this._stars.ToString()), null);
		this._starsLbl.SetStyle(MetroStyle.SubTitle);
		this._starsLbl.AddOutline();
		this._starsLbl.SetMass(0.4f);
		metroLayout7.Add(this._starsLbl);
		this._starsLbl.SetAlignment(MetroAlign.Left);
		this._starsLbl.SetColor(Color.white);
		this._starsLbl.AlignmentOffset = 0.5f;
		if (AutoSingleton<LootManager>.Instance.KnowsItem(LootItemFactory.Create("starDoubler")))
		{
			this._starsDoublerIcon = MetroIcon.Create(GameSpriteID.X2, 1f);
			this._starsDoublerIcon.SetMass(0.7f);
			metroLayout7.Add(this._starsDoublerIcon);
			// Pushes the x2 icon further right once the count reaches 500, which takes one more
			// digit.
			this._starsDoublerIcon.AlignmentOffset = ((this._stars < 500) ? 1f : 1.5f);
			this._starsDoublerIcon.SetAlignment(MetroAlign.Left);
			this._starsDoublerIcon.SetActive(false);
		}
		else
		{
			// A spacer of the same mass keeps the star row aligned when the doubler is unknown.
			metroLayout7.Add(MetroSpacer.Create(0.7f));
		}
		MetroLayout metroLayout8 = MetroLayout.Create(Direction.horizontal);
		metroLayout8.SetMass(0.6f);
		metroLayout.Add(metroLayout8);
		this._missionWnd = MetroPanelMissions.Create(this._previousMissions, this._bike, this._previousStamps, true);
		this._missionWnd.SetPadding(1.5f, 1f);
		metroLayout8.Add(this._missionWnd);
		metroLayout8.Add(MetroPanelLeaderboards.Create());
	}

	private void ShowSocialButtons(MetroLayout layout)
	{
		// Achievement and leaderboard buttons appear only while signed in; otherwise the column
		// holds just its spacers.
		if (PlayGameServices.isSignedIn())
		{
			MetroButton metroButton = MetroSkin.CreateMenuButton("txt_googleAchievements", GameSpriteID.ICONGOOGLEPLAYWHITE, 1.25f, false);
			metroButton.SetStyle(MetroStyle.GooglePlay);
			metroButton.SetMass(2f);
			metroButton.SetPadding(0.5f, 0.75f);
			metroButton.Label.AlignmentOffset = 1.5f;
			metroButton.OnButtonClicked += new Action(PlayGameServices.showAchievements);
			layout.Add(metroButton);
			MetroButton metroButton2 = MetroSkin.CreateMenuButton("txt_googleLeaderboards", GameSpriteID.ICONGOOGLEPLAYGREY, 1.25f, false);
			metroButton2.SetStyle(MetroStyle.GooglePlay);
			metroButton2.SetMass(2f);
			metroButton2.SetPadding(0.5f, 0.75f);
			metroButton2.Label.AlignmentOffset = 1.5f;
			metroButton2.OnButtonClicked += new Action(PlayGameServices.showLeaderboards);
			layout.Add(metroButton2);
		}
	}

	protected override void SetupBottomLayout(MetroLayout bottom)
	{
		// A stored value other than 1 hides multiplayer; when no value is stored it is on.
		if (Database.KeyValuesDB.Get<int>(MULTIPLAYER.MODE_ENABLED, 1) == 1)
		{
			this._mpBtn = MetroSkin.CreateMenuButton("txt_multiplayer", MenuSpriteID.ICONMULTIPLAYER, 1.5f, false);
			this._mpBtn.SetActive(false);
			this._mpBtn.Label.AlignmentOffset = 1f;
			bottom.Add(this._mpBtn);
			// Below the unlock level the button opens a locked message and carries a lock icon
			// that OnLevelUp removes if the level is reached during this screen.
			if (this._previousLevel.Value < Database.KeyValuesDB.Get<int>(MULTIPLAYER.UNLOCK_LEVEL, 3))
			{
				this._mpBtn.OnButtonClicked += this._lockedFunc = delegate
				{
					MetroPopupMessage page = MetroMenuPage.Create<MetroPopupMessage>().Setup("txt_multiplayerLockedTitle", "txt_multiplayerLockedMsg");
					AutoSingleton<MetroMenuStack>.Instance.Push(page, MetroAnimation.popup);
				};
				MetroLayout metroLayout = MetroLayout.Create(Direction.horizontal);
				this._mpBtn.Add(metroLayout);
				metroLayout.Add(MetroSpacer.Create(0.75f));
				MetroLayout metroLayout2 = MetroLayout.Create(Direction.vertical);
				metroLayout2.SetMass(0.25f);
				metroLayout.Add(metroLayout2);
				this._lockIcon = MetroIcon.Create(MenuSpriteID.ICONLOCK, 1.5f);
				this._lockIcon.SetMass(0.25f);
				metroLayout2.Add(this._lockIcon);
				metroLayout2.Add(MetroSpacer.Create(0.75f));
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
		// Badge counts locked bikes the player can already afford and whose license is not above
		// the current one.
		int count = AutoSingleton<BikesManager>.Instance.GetLockedBikes().FindAll((Bike b) => AutoSingleton<LootManager>.Instance.CanAfford(b.BikeConfig.Price) && b.BikeConfig.LicenseID <= MissionManager.GetCurrentLicenseID()).Count;
		if (count > 0)
		{
			this._bikeShopBtn.Add(MetroBadge.Create(count.ToString(), MenuSpriteID.ICONITEMPURCHASEDSMALL, false, 1.5f));
		}
		// Bike shop and multiplayer stay hidden until the results sequence ends.
		this._bikeShopBtn.SetActive(false);
		bottom.Add(this._bikeShopBtn);
		// Starts as skip bound to Escape; after the sequence it becomes retry and Escape passes to
		// the bike shop.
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
		// Handlers are hooked before any animation starts so no level-up or full mission bar is
		// missed.
		this._statusBar.XPWidget.OnLevelUp += new Action<int, Action<Level>>(this.OnLevelUp);
		this._missionWnd.OnProgressFull += new Action(this.OnMissionProgressFull);
		yield return new WaitForSeconds(0.4f);
		Duration dur = new Duration(1f);
		PrefabSingleton<GameSoundManager>.Instance.StartLoopingSound(GameSoundManager.LoopingSound.Beep);
		// Counts the distance up over one second with a looping beep; skip jumps straight to the
		// final value.
		while (!dur.IsDone())
		{
			if (this._skip)
			{
				break;
			}
			int currentDistance = Mathf.RoundToInt(Mathf.Lerp(0f, (float)this._distance, dur.Value01()));
			this._distanceLbl.SetText(currentDistance + " m", null);
			yield return null;
		}
		PrefabSingleton<GameSoundManager>.Instance.StopLoopingSound();
		this._distanceLbl.SetText(this._distance + " m", null);
		if (this._distance > this._previousBest)
		{
			this._best.SetText(string.Format("txt_endRunBest".Localize(), this._distance), null);
			foreach (MetroWidget bannerPart in this._newBestScoreBackground.GetChilds())
			{
				bannerPart.SetActive(true);
			}
		}
		yield return null;
		// Doubling is display only: the label shows twice the stars once the icon finishes its
		// bounce, e.g. 120 becomes 240.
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
		// Skip ends the XP animation immediately at the current level instead of waiting for it.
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
		// Waits out level-up popups before tutorials, and each tutorial waits for the previous
		// popup, so only one shows at a time.
		while (this._isPopupShown || this._statusBar.XPWidget.IsAnimating)
		{
			yield return null;
		}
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
		// Missions the bike did not have before the run are the new ones the panel animates in.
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
		// Retry replaces skip, not stacked with it, so one click cannot do both.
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
	/// Marks a popup as shown only when the tutorial really appears; closing it clears the flag,
	/// and closing the slamming tutorial goes on to bike selection.
	/// </summary>
	private void HandleTutorial(TutorialType tt)
	{
		if (AutoSingleton<TutorialManager>.Instance.IsTutorialActive(tt))
		{
			Action hideTutorialAction = delegate
			{
				this._isPopupShown = false;
				if (tt == TutorialType.slamming)
				{
					AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.singlePlayerBikeSelection), false);
				}
			};
			if (AutoSingleton<TutorialManager>.Instance.MaybeShowTutorial(tt, hideTutorialAction, true))
			{
				this._isPopupShown = true;
			}
		}
	}

	protected override void OnLevelUp(int level, Action<Level> handledFunc)
	{
		base.OnLevelUp(level, handledFunc);
		// The unlock level is read from the same key and default used when the button was built,
		// so the lock icon exists when this runs.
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
	/// Pauses the mission animation while the reward popup is open and resumes it after the rewards
	/// are handled.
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
