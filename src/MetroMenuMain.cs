/*
 * Builds the main menu page and keeps it in step with login and match state. OnStart lays out
 * three columns: a left column with a Google Play sign-in button, a middle column with single
 * player, multiplayer, Facebook and more-games buttons, and a right column with options and an
 * optional free-stuff button. It then starts the title music. Handlers are hooked in OnAwake and
 * OnStart and removed in Cleanup; they show the quit popup on Escape, add or update a turn-count
 * badge on the multiplayer button, and hide the sign-in buttons. OnFocus checks both logins again
 * each time the page regains focus.
 */
using System.Collections.Generic;
using UnityEngine;

public class MetroMenuMain : MetroMenuPage
{
    /// <summary>
    /// Middle column; it is reflowed whenever the Facebook button is shown or hidden.
    /// </summary>
    private MetroLayout     _middleLayout;
    /// <summary>
    /// Its mass ends at 0.36 while the Facebook button is shown and 0.57 while it is hidden; see
    /// OnStart and SetFacebookBtnVisibility.
    /// </summary>
    private MetroSpacer		_topMiddleSpacer;
    /// <summary>
    /// Stays null when multiplayer mode is switched off in KeyValuesDB, which is why
    /// OnMatchesReceived tests it.
    /// </summary>
    private MetroButton		_multi;
    private MetroButton		_everyPlayBtn;
    private MetroBadge      _moreGamesBadge;
    /// <summary>
    /// Created on the first match list that has player-turn matches; later lists only change
    /// _multiplayerBadgeLbl.
    /// </summary>
    private MetroIcon       _multiplayerBadge;
    private MetroLabel      _multiplayerBadgeLbl;
    private MetroButton		_facebookBtn;
    private MetroSpacer		_facebookSpacer;
    private MetroButton		_googleBtn;
    private System.Action<string> _onGoogleAuthenticated;
    private System.Action _onFacebookSessionOpened;

    /// <summary>
    /// Stops repeated Escape presses from stacking quit popups; only the No button clears it again.
    /// </summary>
    private bool _popupQuitDisplayed = false;

    protected override void OnAwake()
    {
        BackendEvents.MatchesReceivedEvent += OnMatchesReceived;

        // Escape is registered for watching before OnKeyPressed subscribes, since that handler
        // reacts to Escape alone.
        AutoSingleton<InputManager>.Instance.RegisterKeyToWatch(KeyCode.Escape);
        SystemEvents.KeyPressedEvent += OnKeyPressed;

        base.OnAwake();
    }

    protected override void Cleanup()
    {
        BackendEvents.MatchesReceivedEvent -= OnMatchesReceived;
        SystemEvents.KeyPressedEvent -= OnKeyPressed;
        // These two handlers are assigned only in OnStart; if Cleanup runs before that, removing a
        // null delegate from an event does nothing.
        GPGManager.authenticationSucceededEvent -= _onGoogleAuthenticated;
        FacebookManager.sessionOpenedEvent -= _onFacebookSessionOpened;
        base.Cleanup();
    }

    public void OnKeyPressed(KeyCode keyCode)
    {
        if (keyCode == KeyCode.Escape)
        {
            MetroMenuStack stack = AutoSingleton<MetroMenuStack>.Instance;
            MetroMenuPage activeMenu = stack.Peek();
            // Reacts only while this page is on top of the stack, so an Escape pressed while the
            // quit popup is on top is ignored here.
            if (activeMenu is MetroMenuMain)
            {
                ShowApplicationQuitPopup();
            }
        }
    }

    private void ShowApplicationQuitPopup()
    {
        if (!_popupQuitDisplayed)
        {
            _popupQuitDisplayed = true;

            string title = "txt_quit";
            string msg = "txt_quitMsg";
            string btnYes = "txt_yes";
            string btnNo = "txt_no";

            MetroPopupYesNoLater popup = MetroPopupYesNoLater.Create<MetroPopupYesNoLater>().Setup(title, msg, btnYes, btnNo);

            // Yes quits the application and leaves _popupQuitDisplayed set.
            popup.OnButtonYes(() =>
            {
                Application.Quit();
            });
            popup.OnButtonNo(() =>
            {
                AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
                // Cleared after the pop so a later Escape can show the popup again.
                _popupQuitDisplayed = false;
            });
            AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
        }
    }

    private void OnMatchesReceived(bool limitReached, bool versionCanCreateMatchup,
        List<MultiplayerMatch> playerTurnMatches, List<MultiplayerMatch> opponentTurnMatches, List<MultiplayerMatch> overMatches)
    {
        // Only player-turn matches count. A null or empty list changes nothing, so a badge that is
        // already shown keeps its last number.
        if (_multi != null && playerTurnMatches != null && playerTurnMatches.Count > 0)
        {
            if (_multiplayerBadge == null)
            {
                // The badge row goes inside the multiplayer button: a 4-unit spacer, then the
                // icon, with the count label nested in the icon. Reflow makes the button lay out
                // these new children.
                MetroLayout hTopLayout = MetroLayout.Create(Direction.horizontal);
                _multi.Add(hTopLayout);

                hTopLayout.Add(MetroSpacer.Create(4f));
                _multiplayerBadge = MetroIcon.Create(MenuSpriteID.ICONGAMENOTICE, 1.75f);
                hTopLayout.Add(_multiplayerBadge);

                _multiplayerBadgeLbl = MetroLabel.Create(playerTurnMatches.Count.ToString(), null);
                _multiplayerBadgeLbl.SetFont(MetroSkin.FontSmall);
                _multiplayerBadge.Add(_multiplayerBadgeLbl);
                _multi.Reflow();
            }
            else
            {
                _multiplayerBadgeLbl.SetText(playerTurnMatches.Count.ToString());
            }
        }
    }

    public override void OnFocus()
    {
        // Recomputed on every focus, because a login may have finished or been dropped while
        // another page was on top.
        bool showGoogle = !AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.googlePlay);
        bool showFacebook = !AutoSingleton<GameFacebookManager>.Instance.IsLoggedIn() && !AutoSingleton<GameFacebookManager>.Instance.IsLoggingIn();
        SetGoogleBtnVisibility(showGoogle);
        SetFacebookBtnVisibility(showFacebook);

        AutoSingleton<GamePlayHavenManager>.Instance.OnMainMenu();

        base.OnFocus();
    }

    protected override void OnStart()
    {
        MetroSkin.GetMainMenuBackground(transform);

        MetroLayout hMenuLayout = MetroLayout.Create(Direction.horizontal);
        Add(hMenuLayout);

        MetroLayout vSocialLayout = MetroLayout.Create(Direction.vertical);
        // The three columns split the row by mass 0.25 / 0.5 / 0.25.
        vSocialLayout.SetMass(0.25f);
        hMenuLayout.Add(vSocialLayout);
        vSocialLayout.Add(MetroSpacer.Create(0.75f));
        MetroLayout buttonRow = MetroLayout.Create(Direction.horizontal);
        buttonRow.SetMass(0.25f);
        vSocialLayout.Add(buttonRow);

        _googleBtn = MetroButton.Create();
        _googleBtn.SetMass(0.6f);
        _googleBtn.SetPadding(1f, 0.75f);
        _googleBtn.SetMass(0.9f);
        _googleBtn.SetStyle(MetroStyle.Locked);
        _googleBtn.SetActive(AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.googlePlay) == false);
        // The click starts Google Play authentication directly; the authenticationSucceededEvent
        // handler below hides the button once it succeeds.
        _googleBtn.OnButtonClicked += AutoSingleton<SocialManager>.Instance.AuthenticateGooglePlay;
        _googleBtn.Add(MetroSkin.CreateSquareButtonLayout("txt_mainGooglePlay", MenuSpriteID.ICONGOOGLEPLUSWHITE, 1.5f, MetroStyle.WhiteSquareButtonLabel));
        buttonRow.Add(_googleBtn);
        // SetActive above affects only the button itself; this call also sets every child widget
        // from the square layout.
        SetGoogleBtnVisibility(AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.googlePlay) == false);
        // Kept so that Cleanup unsubscribes them.
        GPGManager.authenticationSucceededEvent += _onGoogleAuthenticated = (_) =>
        {
            SetGoogleBtnVisibility(false);
        };

        buttonRow.Add(MetroSpacer.Create(0.1f));

        _middleLayout = MetroLayout.Create(Direction.vertical);
        _middleLayout.SetMass(0.5f);
        hMenuLayout.Add(_middleLayout);
        _topMiddleSpacer = MetroSpacer.Create(0.57f);
        _middleLayout.Add(_topMiddleSpacer);

        MetroButton single = MetroSkin.CreateMenuButton("txt_mainSinglePlayer", MenuSpriteID.ICONSINGLEPLAYER, 1.5f);                
        single.IsDefaultNavigatorKey = true;
        single.SetMass(0.14f);

        _middleLayout.Add(single);
        single.OnButtonClicked += () =>
        {
            // The first-game tutorial may run first; the bike selection page is pushed from its
            // callback.
            AutoSingleton<TutorialManager>.Instance.MaybeShowTutorial(TutorialType.firstGame, () =>
            {
                MetroMenuSelectBike selectBikeMetro = Create<MetroMenuSelectBike>();
                selectBikeMetro.Setup(GameMode.single);
                AutoSingleton<MetroMenuStack>.Instance.Push(selectBikeMetro, MetroAnimation.fade);
            });
        };
        // Multiplayer is on when the key is absent (default 1).
        if (Database.KeyValuesDB.Get<int>(MULTIPLAYER.MODE_ENABLED, 1) == 1)
        {
            _multi = MetroSkin.CreateMenuButton("txt_multiplayer", MenuSpriteID.ICONMULTIPLAYER, 1.5f);
            _multi.SetMass(0.14f);

            _middleLayout.Add(_multi);

            // The unlock level defaults to 3. For example, a player at level 2 gets the locked
            // popup and lock icon, while a player at level 3 gets the lobby.
            if (AutoSingleton<LevelsManager>.Instance.Current.Value < Database.KeyValuesDB.Get<int>(MULTIPLAYER.UNLOCK_LEVEL, 3))
            {
                _multi.OnButtonClicked += () =>
                {
                    MetroPopupMessage popup = Create<MetroPopupMessage>().Setup("txt_multiplayerLockedTitle", "txt_multiplayerLockedMsg");
                    AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
                };

                MetroLayout hLayoutMultiDisabled = MetroLayout.Create(Direction.horizontal);
                _multi.Add(hLayoutMultiDisabled);

                hLayoutMultiDisabled.Add(MetroSpacer.Create(0.75f));
                MetroLayout vDisabledLayout = MetroLayout.Create(Direction.vertical);
                vDisabledLayout.SetMass(0.25f);
                hLayoutMultiDisabled.Add(vDisabledLayout);

                MetroIcon lockIcon = MetroIcon.Create(MenuSpriteID.ICONLOCK, 1.5f);
                lockIcon.SetMass(0.25f);
                vDisabledLayout.Add(lockIcon);

                vDisabledLayout.Add(MetroSpacer.Create(0.75f));
            }
            else
            {
                _multi.OnButtonClicked += () =>
                {
                    AutoSingleton<MetroMenuStack>.Instance.Push(Create<MetroMenuLobby>().Setup(), MetroAnimation.fade);
                };
                // After a one-second delay, matches are requested only when a connection exists
                // and the backend credentials are valid. OnMatchesReceived, subscribed in OnAwake,
                // turns the player-turn matches into the badge.
                this.After(1f, () =>
                {
                    if (Device.CheckInternetConnection() && AutoSingleton<BackendManager>.Instance.ArePlayerCredentialsValid())
                    {
                        AutoSingleton<BackendMatchupManager>.Instance.GetMatches(false);
                    }
                });
            }
        }

        _facebookSpacer = MetroSpacer.Create(0.14f);
        _middleLayout.Add(_facebookSpacer);
        _facebookBtn = MetroSkin.CreateMenuButton("txt_mainFacebook", MenuSpriteID.ICONFACEBOOK, 1.5f);
        _facebookBtn.SetStyle(MetroStyle.Facebook);
        _facebookBtn.OnButtonClicked += () =>
        {
            // The login callback is empty; the button is hidden by the sessionOpenedEvent handler
            // below.
            AutoSingleton<GameFacebookManager>.Instance.Login(() => { });
        };

        FacebookManager.sessionOpenedEvent += _onFacebookSessionOpened = () =>
        {
            SetFacebookBtnVisibility(false);
        };

        // The button is placed in the spacer unconditionally at this point, so the top spacer goes
        // from 0.57 to 0.36. If Facebook should be hidden, SetFacebookBtnVisibility(false) below
        // removes the button and restores 0.57.
        _topMiddleSpacer.SetMass(_topMiddleSpacer.Mass - 0.21f);

        _facebookSpacer.Add(_facebookBtn);
        bool showFacebook = !AutoSingleton<GameFacebookManager>.Instance.IsLoggedIn() && !AutoSingleton<GameFacebookManager>.Instance.IsLoggingIn();
        SetFacebookBtnVisibility(showFacebook);

        MetroButton morebtn = MetroSkin.CreateMenuButton("txt_mainMoreGames", MenuSpriteID.ICONMOREGAMES, 1.5f);
        morebtn.SetMass(0.14f);
        morebtn.SetStyle(MetroStyle.Locked);
        morebtn.OnButtonClicked += () =>
        {
            // The first click also swaps the "!" badge for an empty spacer, so the button keeps
            // its layout slot.
            PlayHaven.PlayHavenManager.instance.ContentRequest("more_games", PlayHaven.PlayHavenManager.instance.defaultShowsOverlayImmediately);
            if (_moreGamesBadge != null)
            {
                _moreGamesBadge.Replace(MetroSpacer.Create()).Destroy();
            }
        };

        _moreGamesBadge = MetroBadge.Create("!", MenuSpriteID.ICONITEMPURCHASEDSMALL, false, 1.5f);
        morebtn.Add(_moreGamesBadge);

        _middleLayout.Add(morebtn);

        


        MetroLayout vRightLayout = MetroLayout.Create(Direction.vertical);
        vRightLayout.SetMass(0.25f);
        hMenuLayout.Add(vRightLayout);

        MetroLayout hTopLayout = MetroLayout.Create(Direction.horizontal);
        hTopLayout.SetMass(0.75f);
        vRightLayout.Add(hTopLayout);

        hTopLayout.Add(MetroSpacer.Create(0.5f));
        MetroLayout vRightOptsLayout = MetroLayout.Create(Direction.vertical);
        vRightOptsLayout.SetMass(0.5f);
        hTopLayout.Add(vRightOptsLayout);

        MetroButton optionsBtn = MetroButton.Create();
        optionsBtn.SetMass(0.25f);
        optionsBtn.SetStyle(MetroStyle.Transparent);
        vRightOptsLayout.Add(optionsBtn);
        optionsBtn.OnButtonClicked += () =>
        {
            AutoSingleton<MetroMenuStack>.Instance.Push(Create<MetroMenuOptions>(), MetroAnimation.fade);
        };
        MetroIcon optsIcon = MetroIcon.Create(MenuSpriteID.BUTTONOPTIONS, 2f);
        optsIcon.SetAlignment(MetroAlign.Right);
        optsIcon.SetOffset(new Vector3(-0.5f, 0f, 0f));
        optionsBtn.Add(optsIcon);

        vRightOptsLayout.Add(MetroSpacer.Create(0.75f));

        // With the flag on but no button returned, the right column gets nothing below the
        // options. With the flag off, a 0.25 spacer takes the row's place.
        if (Database.KeyValuesDB.Get<bool>("ADS_PLAY_FREE_STUFF_BUTTON", false))
        {
            MetroButton freeStuffBtn = FreeStuffUIHandler.GetFreeStuffPlayMenuButton();
            if (freeStuffBtn != null)
            {
                // buttonRow is reused here as a new row for the right column; the Google
                // row built earlier is left unchanged.
                buttonRow = MetroLayout.Create(Direction.horizontal);
                buttonRow.SetMass(0.25f);
                vRightLayout.Add(buttonRow);
                buttonRow.Add(MetroSpacer.Create(0.1f));
                freeStuffBtn.SetPadding(1f, 0.75f);
                freeStuffBtn.SetMass(0.9f);
                buttonRow.Add(freeStuffBtn);
            }
        }
        else
        {
            vRightLayout.Add(MetroSpacer.Create(0.25f));
        }

        PrefabSingleton<MusicManager>.Instance.PlayTitleMusic();

        base.OnStart();
    }

    /// <summary>
    /// The containment check makes the call act only on a real change, so calling it twice with the
    /// same value never shifts the masses twice. Showing sets the Facebook spacer to 0.14 and takes
    /// 0.21 from the top spacer; hiding sets it to 0 and gives 0.21 back.
    /// </summary>
    private void SetFacebookBtnVisibility(bool visibility)
    {
        if (_facebookBtn != null && _facebookSpacer != null && _facebookSpacer.GetChilds().Contains(_facebookBtn) != visibility)
        {
            if (visibility)
            {
                _facebookSpacer.Add(_facebookBtn);
                _facebookBtn.SetActive(true);
                _facebookSpacer.SetMass(0.14f);
                _topMiddleSpacer.SetMass(_topMiddleSpacer.Mass - 0.21f);
            }
            else
            {
                _facebookSpacer.Remove(_facebookBtn).SetActive(false);
                _facebookSpacer.SetMass(0f);
                _topMiddleSpacer.SetMass(_topMiddleSpacer.Mass + 0.21f);
            }
            _facebookSpacer.Reflow();
            _middleLayout.Reflow();
        }
    }

    /// <summary>
    /// Sets the Google button and every MetroWidget under it, so no child stays visible when the
    /// button is hidden.
    /// </summary>
    private void SetGoogleBtnVisibility(bool visibility)
    {
        if (_googleBtn != null)
        {
            _googleBtn.SetActive(visibility);
            MetroWidget[] widgets = _googleBtn.GetComponentsInChildren<MetroWidget>();
            foreach (MetroWidget widget in widgets)
            {
                widget.SetActive(visibility);
            }
        }
    }

    /// <summary>
    /// Writes the given text onto the more-games badge while that badge is still held; requestId is
    /// not read.
    /// </summary>
    private void OnBadgeUpdate(int requestId, string badge)
    {
        if (_moreGamesBadge != null)
        {
            _moreGamesBadge.UpdateLabel(badge);
        }
    }
}
