/*
 * Builds a cloud-settings popup that lists the cloud profile identities tied to the player. For
 * each identity it shows level, XP, bucks and the linked Facebook, Game Center and Google Play
 * accounts, with buttons to switch to another profile or transfer its links, plus Facebook and
 * Google Play login buttons. Setup creates the frame, then either shows a loading label while
 * identities are fetched or builds the list at once. Static events subscribed in OnEnable drive
 * RefreshLayout, which rebuilds the content panel from the identity manager's cached list.
 * _onPopupConfirmation holds the action that a native confirmation alert will run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MetroPopupCloudSettings : MetroPopupPage
{
    private MetroLayout _contentPanel;
    private MetroLabel _networkStatusLabel;
    /// <summary>
    /// Pending action for the open native alert. The use and transfer buttons set it, and
    /// OnAlertButtonClicked runs it only on the positive button. It is cleared on every alert
    /// outcome, so a later alert can't fire a stale action.
    /// </summary>
    private Action _onPopupConfirmation;

    public MetroPopupCloudSettings Setup()
    {
        AddPopupCloseButton();

        // Popup layout
        MetroLayout layout = MetroLayout.Create(Direction.vertical);
        Add(layout);

        // Title
        layout.Add(MetroLabel.Create("txt_cloudSettings"));

        // Content panel
        _contentPanel = MetroLayout.Create(Direction.vertical);
        _contentPanel.SetMass(14.0f);
        layout.Add(_contentPanel);

        // An empty cache forces a fetch. With cached identities the flag is false, and the
        // manager's own call decides whether a fetch starts.
        bool isEmpty = AutoSingleton<BackendCloudProfileIdentityManager>.Instance.ProfileIdentities.Count == 0;

        // When a fetch starts, the panel already shows the loading label, and the list is built
        // later through RefreshLayout by the retrieve or retrieve-error handler. The list is built
        // here only when no fetch starts.
        bool isRetrieving = RetrieveCurrentProfileIdentities(isEmpty);
        if (!isRetrieving)
        {
            SetupContentPanel();
        }

        return this;
    }

    /// <summary>
    /// Each static subscription made here is removed one for one in OnDisable, so a disabled popup
    /// stops reacting. Handlers that go through RefreshLayout also check IsActive before
    /// rebuilding.
    /// </summary>
    private void OnEnable()
    {
        GameFacebookManager.OnUserInfoLoaded += OnFacebookUserInfoLoaded;
        BackendCloudEvents.CloudMultipleIdentitiesResolvedEvent += RefreshLayout;
        BackendCloudProfileIdentityManager.ProfileIdentityRetrieveEvent += OnProfileIdentityRetrieve;
        BackendCloudProfileIdentityManager.ProfileIdentityRetrieveErrorEvent += OnProfileIdentityRetrieveError;
        BackendCloudProfileIdentityManager.TransferLinksCompletedEvent += OnTransferLinksCompleted;
        BackendCloudProfileIdentityManager.TransferLinksErrorEvent += OnTransferLinksError;
        GPGManager.authenticationSucceededEvent += RefreshLayout;
        GPGManager.userSignedOutEvent += RefreshLayout;
    }

    private void OnDisable()
    {
        GameFacebookManager.OnUserInfoLoaded -= OnFacebookUserInfoLoaded;
        BackendCloudEvents.CloudMultipleIdentitiesResolvedEvent -= RefreshLayout;
        BackendCloudProfileIdentityManager.ProfileIdentityRetrieveEvent -= OnProfileIdentityRetrieve;
        BackendCloudProfileIdentityManager.ProfileIdentityRetrieveErrorEvent -= OnProfileIdentityRetrieveError;
        BackendCloudProfileIdentityManager.TransferLinksCompletedEvent -= OnTransferLinksCompleted;
        BackendCloudProfileIdentityManager.TransferLinksErrorEvent -= OnTransferLinksError;
        GPGManager.authenticationSucceededEvent -= RefreshLayout;
        GPGManager.userSignedOutEvent -= RefreshLayout;
    }

    /// <summary>
    /// RegisterAlert subscribes to static NativeAlert events, so the alert handlers are removed
    /// here in case the popup is torn down while a confirmation alert is still open.
    /// </summary>
    protected override void Cleanup()
    {
        UnregisterAlert();
        base.Cleanup();
    }

    /// <summary>
    /// Asks the identity manager to fetch. When it reports a fetch in progress, the content panel
    /// is cleared and replaced by a loading label kept in _networkStatusLabel. The report is
    /// returned so callers know whether to build the list now.
    /// </summary>
    private bool RetrieveCurrentProfileIdentities(bool forceRetrieve)
    {
        bool isRetrieving = AutoSingleton<BackendCloudProfileIdentityManager>.Instance.RetrieveCurrentProfileIdentities(forceRetrieve);
        if (isRetrieving)
        {
            _contentPanel.Clear();
            _networkStatusLabel = MetroLabel.Create("txt_cloudSettingsLoading");
            _contentPanel.Add(_networkStatusLabel);
        }

        return isRetrieving;
    }

    /// <summary>
    /// Rebuilds the whole content panel from scratch: the current account comes first, then one
    /// card per other profile in a horizontal slider, then the Facebook and Google buttons. It
    /// reads the cached identities and the current credentials on every call, so it can be run
    /// again after any event.
    /// </summary>
    private void SetupContentPanel()
    {
        _contentPanel.Clear();
        _networkStatusLabel = null;

        // List of profiles
        MetroViewport viewport = MetroViewport.Create(MetroSkin.ClippedGUILayer1);
        _contentPanel.Add(viewport);
        viewport.SetStyle(MetroStyle.Transparent);
        viewport.SetMass(5.0f);

        // Viewport content
        MetroLayout viewportLayout = MetroLayout.Create(Direction.vertical);
        viewport.Add(viewportLayout);
        viewportLayout.SetPadding(4.0f, 2.0f); // top, bottom 

        MetroSlider slider = MetroSlider.Create(Direction.horizontal, 2.5f);
        viewportLayout.Add(slider);

        // Entries
        MetroLayout subgroup = MetroLayout.Create(Direction.vertical);
        slider.Add(subgroup);

        // Rid of the signed-in credentials. It is used to split the cached identities into the
        // current account and the others.
        string currentRid = AutoSingleton<BackendCredentialsManager>.Instance.GetCurrentCredentials().Rid;

        // Retrieve rids bound to current account
        List<ProfileIdentity> profiles = AutoSingleton<BackendCloudProfileIdentityManager>.Instance.ProfileIdentities;

        // Current account
        ProfileIdentity currentProfile = profiles.Find((ProfileIdentity pi) => { return pi.Identity.Rid() == currentRid; });
        // The current account counts as anonymous when no matching profile has an Identity or the
        // matching identity reports itself anonymous. This flag later decides whether the use
        // button asks for confirmation.
        bool isCurrentAccountAnonymous = currentProfile.Identity == null || currentProfile.Identity.IsAnonymous();
        // The current-account heading and card are added only when a profile with the current rid
        // has an Identity.
        if (currentProfile.Identity != null)
        {
            MetroLabel linkedRidLabel = MetroLabel.Create("txt_cloudCurrentIdentity".Localize().Wrap(40));
            subgroup.Add(linkedRidLabel);

            subgroup.Add(CreateAccountContent(currentProfile, isCurrentAccountAnonymous, true));
        }

        // Profile entries
        List<ProfileIdentity> ignoredProfiles = new List<ProfileIdentity>();
        foreach (ProfileIdentity profile in profiles)
        {
            // Each profile whose rid differs from the current one gets its own card. When the
            // current rid is null or empty, no such cards are made at all. Example: identities
            // with rids A, B and C and current rid B give cards for A and C.
            if (profile.Identity.Rid() != currentRid && !string.IsNullOrEmpty(currentRid))
            {
                ignoredProfiles.Add(profile);
            }
        }

        if (ignoredProfiles != null)
        {
            foreach (ProfileIdentity profile in ignoredProfiles)
            {
                MetroLayout ignoredEntry = MetroLayout.Create(Direction.vertical);

                MetroLabel newRidLabel = MetroLabel.Create("txt_cloudIgnoredIdentities".Localize().Wrap(40));
                ignoredEntry.Add(newRidLabel);

                // Passing false for isLocalIdentity gives these cards the use and transfer
                // buttons.
                ignoredEntry.Add(CreateAccountContent(profile, isCurrentAccountAnonymous, false));
                slider.Add(ignoredEntry);
            }
        }

        // Login / logout
        MetroLayout accountTab = MetroLayout.Create(Direction.horizontal);
        _contentPanel.Add(accountTab);

        accountTab.Add(MetroSpacer.Create());

        MetroWidget facebookButton = CreateFacebookButton();
        facebookButton.SetMass(2f);
        accountTab.Add(facebookButton);

        MetroWidget googleButton = CreateGoogleButton();
        googleButton.SetMass(2f);
        accountTab.Add(googleButton);
        
        accountTab.Add(MetroSpacer.Create());
    }

    /// <summary>
    /// Builds one account card holding the public ID, level, XP and bucks, up to three social rows,
    /// and a control row. A profile with no Identity yields an empty styled group. isLocalIdentity
    /// marks the current account's card, which gets no buttons. isCurrentAccountAnonymous is passed
    /// to the use button to choose whether to confirm.
    /// </summary>
    private MetroLayout CreateAccountContent(ProfileIdentity profileIdentity, bool isCurrentAccountAnonymous, bool isLocalIdentity)
    {
        MetroLayout cloudOptionsGroup = MetroLayout.Create(Direction.vertical);
        cloudOptionsGroup.SetMass(4.0f);
        cloudOptionsGroup.SetStyle(MetroStyle.CloudOptions);

        // Content rows
        MetroLayout entryGroup = MetroLayout.Create(Direction.vertical);
        cloudOptionsGroup.Add(entryGroup);
        entryGroup.SetPadding(1f);

        if (profileIdentity.Identity != null)
        {
            // The ID shows "-" when the identity has no ValnevexCredentials.
            string publicId = profileIdentity.Identity.ValnevexCredentials != null ? profileIdentity.Identity.ValnevexCredentials.PublicId : "-";

            entryGroup.Add(MetroLabel.Create("ID: " + publicId).SetStyle(MetroStyle.CloudOptions));
            entryGroup.Add(CreatePlayerInfo(profileIdentity).SetMass(3f));

            // Counts the social rows that produced no widget, so spacers can take their place.
            int blankEntries = 0;

            // Facebook
            string facebookId = profileIdentity.Identity.FacebookId ?? string.Empty;
            string facebookUsername = AutoSingleton<GameFacebookManager>.Instance.PlayerAlias(facebookId);
            // True for the row matching the Facebook account signed in on this device. The flag
            // only reaches the label style.
            bool isCurrentFacebookIdentity = facebookId == AutoSingleton<SocialManager>.Instance.GetFacebookID();
            MetroWidget facebookEntry = CreateSocialInfoWidget(facebookId, facebookUsername, MenuSpriteID.ICONFACEBOOKSQUARE, isCurrentFacebookIdentity);
            if (facebookEntry != null)
            {
                entryGroup.Add(facebookEntry);
            }
            else
            {
                blankEntries++;
            }

            // Game Center
            string gameCenterId = profileIdentity.Identity.GameCenterId ?? string.Empty;
            string gameCenterAlias = AutoSingleton<SocialManager>.Instance.GameCenterPlayerAlias(gameCenterId);
            bool isCurrentGameCenterIdentity = gameCenterId == AutoSingleton<SocialManager>.Instance.GetGameCenterID();
            MetroWidget gameCenterEntry = CreateSocialInfoWidget(gameCenterId, gameCenterAlias, MenuSpriteID.ICONGAMECENTER, isCurrentGameCenterIdentity);
            if (gameCenterEntry != null)
            {
                entryGroup.Add(gameCenterEntry);
            }
            else
            {
                blankEntries++;
            }

            // Google Play
            string googleId = profileIdentity.Identity.GoogleId ?? string.Empty;
            string googleAlias = AutoSingleton<SocialManager>.Instance.GooglePlayPlayerAlias(googleId);
            bool isCurrentGooglePlayIdentity = googleId == AutoSingleton<SocialManager>.Instance.GetGooglePlayID();
            MetroWidget googleEntry = CreateSocialInfoWidget(googleId, googleAlias, MenuSpriteID.ICONGOOGLEPLUS, isCurrentGooglePlayIdentity);
            if (googleEntry != null)
            {
                entryGroup.Add(googleEntry);
            }
            else
            {
                blankEntries++;
            }

            // Fill out a fixed-height widget space
            for (int i = 0; i < blankEntries; ++i)
            {
                // Example: a profile linked only to Facebook yields one social row and two
                // spacers, so every card keeps three rows.
                entryGroup.Add(MetroSpacer.Create());
            }

            // Controls
            MetroLayout controlRow = MetroLayout.Create(Direction.horizontal);
            controlRow.SetMass(4.0f);
            entryGroup.Add(controlRow);

            // Buttons
            if (!isLocalIdentity)
            {
                ProfileIdentity profileIdentityCopy = profileIdentity;
                controlRow.Add(CreateUseButton(profileIdentityCopy, isCurrentAccountAnonymous));
                controlRow.Add(CreateTransferLinksButton(profileIdentityCopy));

            }
        }

        return cloudOptionsGroup;
    }

    /// <summary>
    /// Stacks level, total XP and bucks for a profile. Level and XP come from the same Level value,
    /// so they always agree.
    /// </summary>
    private MetroWidget CreatePlayerInfo(ProfileIdentity identity)
    {
        MetroLayout infoLayout = MetroLayout.Create(Direction.vertical);

        Level playerLevel = GetPlayerLevel(identity);
        infoLayout.Add(CreateLevelLabel(playerLevel));
        infoLayout.Add(CreateXPLabel(playerLevel));
        infoLayout.Add(CreateBucksLabel(identity));

        return infoLayout;
    }

    private MetroLabel CreateLevelLabel(Level player)
    {
        int level = player.Value;

        MetroLabel label = MetroLabel.Create(string.Format("txt_accountLevel".Localize(), level.ToString()));
        label.SetStyle(MetroStyle.CloudOptions);
        return label;
    }

    private MetroLabel CreateXPLabel(Level player)
    {
        int xp = player.GetXP();

        MetroLabel label = MetroLabel.Create(string.Format("txt_accountTotalXP".Localize(), xp.ToString()));
        label.SetStyle(MetroStyle.CloudOptions);
        return label;
    }

    /// <summary>
    /// Puts the bucks icon and the count from GetBucksCount side by side in a left-aligned row.
    /// </summary>
    private MetroWidget CreateBucksLabel(ProfileIdentity profileIdentity)
    {
        int bucksCount = GetBucksCount(profileIdentity);

        MetroGlue container = MetroGlue.Create(Direction.horizontal);
        container.SetAlignment(MetroAlign.Left);

        MetroIcon buckIcon = MetroIcon.Create(MenuSpriteID.ICONBUCKS, 0.7f);
        container.Add(buckIcon);

        MetroLabel valueLabel = MetroLabel.Create(bucksCount.ToString());
        valueLabel.SetStyle(new MetroStyleCloudOptions(MetroAlign.Center, true));
        container.Add(valueLabel);

        return container;
    }

    /// <summary>
    /// Builds one social row of an icon plus text. It returns null when both id and username are
    /// null or empty, so the caller can put a spacer there instead.
    /// </summary>
    private MetroWidget CreateSocialInfoWidget(string id, string username, string iconName, bool isCurrentIdentity)
    {
        id = id ?? string.Empty;
        username = username ?? string.Empty;

        if (!(id == string.Empty && username == string.Empty))
        {
            MetroGlue container = MetroGlue.Create(Direction.horizontal);
            container.SetAlignment(MetroAlign.Left);

            MetroIcon socialIcon = MetroIcon.Create(iconName, 0.5f);
            container.Add(socialIcon);

            // Text budget of 18 characters, shared by the username and the id.
            const int socialNameSize = 18;

            MetroLabel infoLabel = null;
            // An id of 18 characters or more leaves no room, so only the username is shown, passed
            // to TruncName with 18. A shorter id is shown in parentheses after the username cut by
            // Trunc to what remains. Example: a 10-character id leaves Trunc(8) for the username.
            if (id.Length >= socialNameSize)
            {
                infoLabel = MetroLabel.Create(string.Format(" {0}", username.TruncName(socialNameSize)));
            }
            else
            {
                infoLabel = MetroLabel.Create(string.Format(" {0} ({1})", username.Trunc(socialNameSize - id.Length), id));
            }

            infoLabel.SetStyle(new MetroStyleCloudOptions(MetroAlign.Center, isCurrentIdentity));

            container.Add(infoLabel);

            return container;
        }

        return null;
    }

    /// <summary>
    /// Returns a button that switches the game to the chosen profile. When GameCloud.CanUseCloud is
    /// false it returns a spacer instead, so the control row keeps its shape.
    /// </summary>
    private MetroWidget CreateUseButton(ProfileIdentity profile, bool isCurrentAccountAnonymous)
    {
        // optional action
        if (GameCloud.CanUseCloud())
        {
            MetroButton switchButton = MetroButton.Create("txt_cloudUseAccountButton");
            switchButton.SetPadding(0f);

            switchButton.OnButtonClicked += () =>
            {
                // The switch is wrapped in _onPopupConfirmation so the same code runs either at
                // once or after the alert.
                _onPopupConfirmation = () =>
                {
                    // The profile list is read when the action runs, not when the button was made.
                    // Every profile with a different rid is passed to SwitchIdentity as ignored.
                    List<ProfileIdentity> allProfiles = AutoSingleton<BackendCloudProfileIdentityManager>.Instance.ProfileIdentities;

                    List<ProfileIdentity> ignoredProfiles = new List<ProfileIdentity>();
                    string currentRid = profile.Identity.Rid();
                    foreach (ProfileIdentity loopProfile in allProfiles)
                    {
                        if (loopProfile.Identity.Rid() != currentRid)
                        {
                            ignoredProfiles.Add(loopProfile);
                        }
                    }

                    AutoSingleton<BackendCloudManager>.Instance.SwitchIdentity(profile.Identity, ignoredProfiles);
                };

                // Only an anonymous current account asks for confirmation through the native
                // alert. Otherwise the switch runs at once and the pending action is cleared.
                bool shouldShowAlert = isCurrentAccountAnonymous;
                if (shouldShowAlert)
                {
                    // Handlers are registered before the alert is shown so its answer reaches this
                    // popup. OnAlertButtonClicked, OnAlertCancelled or Cleanup removes them again.
                    RegisterAlert();
                    NativeAlert.Show("txt_cloudConflictConfirmationTitle", "txt_cloudConflictConfirmationMsg",
                        "txt_cloudConflictConfirmationButtonPositive", "txt_cloudConflictConfirmationButtonNegative");
                }
                else
                {
                    _onPopupConfirmation.Invoke();
                    _onPopupConfirmation = null;
                }
            };

            return switchButton;
        }

        return MetroSpacer.Create();
    }

    /// <summary>
    /// Returns a button that calls TransferLinks with the chosen profile's rid. It returns a spacer
    /// when the cloud can't be used or the profile has no rid. The result arrives later through
    /// TransferLinksCompletedEvent or TransferLinksErrorEvent.
    /// </summary>
    private MetroWidget CreateTransferLinksButton(ProfileIdentity profile)
    {
        // optional action
        if (GameCloud.CanUseCloud() && !string.IsNullOrEmpty(profile.Identity.Rid()))
        {
            MetroButton transferLinksButton = MetroButton.Create("txt_cloudTransferLinksButton");
            transferLinksButton.SetPadding(0f);

            transferLinksButton.OnButtonClicked += () =>
            {
                _onPopupConfirmation = () =>
                {
                    AutoSingleton<BackendCloudProfileIdentityManager>.Instance.TransferLinks(profile.Identity.Rid());
                };

                // With shouldShowAlert set to true, every transfer goes through the confirmation
                // alert before TransferLinks runs.
                bool shouldShowAlert = true;
                if (shouldShowAlert)
                {
                    RegisterAlert();
                    NativeAlert.Show("txt_cloudConflictConfirmationTitle", "txt_cloudTransferLinksConfirmationMsg",
                        "txt_cloudConflictConfirmationButtonPositive", "txt_cloudConflictConfirmationButtonNegative");
                }
                else
                {
                    _onPopupConfirmation.Invoke();
                    _onPopupConfirmation = null;
                }
            };

            return transferLinksButton;
        }

        return MetroSpacer.Create();
    }



    /// <summary>
    /// Builds a Facebook login or logout button from the current login state. RefreshLayout
    /// rebuilds the button, so its label and click action follow that state.
    /// </summary>
    private MetroButton CreateFacebookButton()
    {
        bool isFacebookLoggedIn = AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.facebook);
        MetroButton facebookButton =
            MetroSkin.CreateMenuButton(
            isFacebookLoggedIn ? "txt_optionsFacebookLogout" : "txt_optionsFacebookLogin", 
            MenuSpriteID.ICONFACEBOOK, 1f, false);
        facebookButton.SetStyle(MetroStyle.Facebook);
        if (isFacebookLoggedIn)
        {
            facebookButton.OnButtonClicked += () =>
            {
                AutoSingleton<SocialManager>.Instance.Logout(SocialPlatform.facebook);
                // Logout is treated as done at once, so the panel is rebuilt straight away.
                RefreshLayout();
            };
        }
        else
        {
            // Login finishes later, and this callback rebuilds the panel when Login invokes it.
            Action onLogin = () =>
            {
                RefreshLayout();
            };

            facebookButton.OnButtonClicked += () =>
            {
                AutoSingleton<GameFacebookManager>.Instance.Login(onLogin);
            };
        }

        return facebookButton;
    }

    /// <summary>
    /// Follows the Facebook pattern, except that a Google login passes no callback. The rebuild
    /// comes instead from GPGManager.authenticationSucceededEvent, which OnEnable subscribes.
    /// </summary>
    private MetroButton CreateGoogleButton()
    {
        bool isGPGLoggedIn = AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.googlePlay);
        MetroButton googleButton =
            MetroSkin.CreateMenuButton(
            isGPGLoggedIn ? "txt_optionsGoogleLogout" : "txt_optionsGoogleLogin", 
            MenuSpriteID.ICONGOOGLEPLUSWHITE, 1f, false);
        googleButton.SetStyle(MetroStyle.Locked);
        if (isGPGLoggedIn)
        {
            googleButton.OnButtonClicked += () =>
            {
                AutoSingleton<SocialManager>.Instance.Logout(SocialPlatform.googlePlay);
                PlayGameServices.signOut();
                RefreshLayout();
            };
        }
        else
        {
            googleButton.OnButtonClicked += () =>
            {
                AutoSingleton<SocialManager>.Instance.AuthenticateGooglePlay();
            };
        }

        return googleButton;
    }



    /// <summary>
    /// Rebuilds and reflows only while the popup is active. The string parameter is ignored; its
    /// default lets the same method serve as a handler for the events in OnEnable and also be
    /// called with no argument.
    /// </summary>
    private void RefreshLayout(string id = "")
    {
        if (IsActive())
        {
            SetupContentPanel();
            Reflow();
        }
    }

    /// <summary>
    /// The alert reports the pressed button as text, so it is compared with the localized positive
    /// key. Any other button only clears the pending action. Either way the handlers are removed,
    /// so the next alert starts clean.
    /// </summary>
    private void OnAlertButtonClicked(string button)
    {
        if (button == "txt_cloudConflictConfirmationButtonPositive".Localize() && _onPopupConfirmation != null)
        {
            _onPopupConfirmation.Invoke();
        }

        _onPopupConfirmation = null;
        UnregisterAlert();
    }

    private void OnAlertCancelled()
    {
        _onPopupConfirmation = null;
        UnregisterAlert();
    }

    private void RegisterAlert()
    {
        NativeAlert.AlertButtonClickedEvent += OnAlertButtonClicked;
        NativeAlert.AlertCancelledEvent += OnAlertCancelled;
    }

    private void UnregisterAlert()
    {
        NativeAlert.AlertButtonClickedEvent -= OnAlertButtonClicked;
        NativeAlert.AlertCancelledEvent -= OnAlertCancelled;
    }

    /// <summary>
    /// A finished fetch rebuilds the list from the updated cache, replacing the loading label.
    /// </summary>
    private void OnProfileIdentityRetrieve(List<ProfileIdentity> profiles)
    {
        RefreshLayout();
    }

    private void OnProfileIdentityRetrieveError(List<ProfileIdentity> profiles)
    {
        // On a failed fetch the no-internet alert is shown, and the list is still rebuilt from
        // whatever the cache holds.
        SocialManager.ShowAlertOnNoInternet();
		RefreshLayout();
    }

    /// <summary>
    /// After links move, the cached identities are stale. A forced fetch shows the loading label,
    /// and the retrieve event later rebuilds the list.
    /// </summary>
    private void OnTransferLinksCompleted()
    {
        RetrieveCurrentProfileIdentities(true);
        Reflow();
    }

    private void OnTransferLinksError(string error)
    {
        SocialManager.ShowAlertOnNoInternet();
    }

    private void OnFacebookUserInfoLoaded()
    {
        // Handled like a completed transfer: a forced fetch replaces the list with the loading
        // label until the retrieve event rebuilds it.
        RetrieveCurrentProfileIdentities(true);
        Reflow();
    }

    // Player level logic
    private Level GetPlayerLevel(ProfileIdentity pi)
    {
        // Resolves the Level from XP. A profile with no Identity gets Level(0). The current
        // account without received private data uses LevelsManager.Current. Any other profile
        // reads the "XP" key from its private data. Example: private data with XP 1500 gives new
        // Level(1500).
        int xp = 0;
        if (pi.Identity != null)
        {
            Credentials currentCreds = AutoSingleton<BackendCredentialsManager>.Instance.GetCurrentCredentials();

            bool isCurrentProfileIdentity = pi.Identity.Rid() == currentCreds.Rid;
            bool isPrivateDataReceived = pi.ProfileData != null && pi.ProfileData.PrivateData != null;

            // If Identity is Local and Profile's PrivateData doesnt' exist, it's a new account
            if (isCurrentProfileIdentity && !isPrivateDataReceived) {
                return AutoSingleton<LevelsManager>.Instance.Current;
            }
            
            if (pi.ProfileData != null)
            {
                xp = JsonUtil.ExtractInt(pi.ProfileData.PrivateData, "XP");
            }
        }

        return new Level(xp);
    }

    /// <summary>
    /// Counts bucks the same way levels are resolved. It returns 0 without an Identity and the
    /// local LootManager amount for the current account without received private data. Otherwise it
    /// returns the amount in the profile's saved loot inventory, or 0 when that inventory has no
    /// buck entry.
    /// </summary>
    private int GetBucksCount(ProfileIdentity pi)
    {
        int bucksCount = 0;

        if (pi.Identity != null)
        {
            LootItem buckItem = LootItemFactory.Create("buck");

            Credentials currentCreds = AutoSingleton<BackendCredentialsManager>.Instance.GetCurrentCredentials();

            bool isCurrentProfileIdentity = pi.Identity.Rid() == currentCreds.Rid;
            bool isPrivateDataReceived = pi.ProfileData != null && pi.ProfileData.PrivateData != null;

            // If Identity is Local and Profile's PrivateData doesnt' exist, it's a new account
            if (isCurrentProfileIdentity && !isPrivateDataReceived) {
                return AutoSingleton<LootManager>.Instance.Get(buckItem).Amount;
            }

            if (pi.ProfileData != null)
            {
                // The loot data is stored as a JSON string inside the private data, so it is
                // parsed again into a hashtable before its LootInventory section is read. A
                // missing section becomes an empty table.
                string lootManagerJSON = JsonUtil.ExtractString(pi.ProfileData.PrivateData, "LootManager");
                if (!string.IsNullOrEmpty(lootManagerJSON))
                {
                    Hashtable lootManagerHT = lootManagerJSON.hashtableFromJson();
                    Hashtable lootInventory = JsonUtil.ExtractHashtable(lootManagerHT, "LootInventory", new Hashtable());

                    LootManager.LootInventory inventory = new LootManager.LootInventory(lootInventory);
                    bucksCount = inventory.ContainsKey(buckItem) ? inventory[buckItem].Amount : 0;
                }
            }
        }

        return bucksCount;
    }
}
