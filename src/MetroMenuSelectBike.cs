/*
 * Drives a menu page that toggles between choosing a bike and customizing the rider, and picks the
 * action button to match the shown bike's state: license required, buy, buy paint job or play.
 * OnStart builds both layouts at once. LayoutChilds then pushes the rider panels off to the sides.
 * ChangeState slides one set of panels out and the other in. The current bike, its 3D visual, the
 * rider and the action button are shared fields. Bike selection, paint job selection, purchases
 * and license changes rebuild the affected widgets in place through Replace, so each keeps its
 * slot in the layout. Play hands the chosen bike and paint job to the loader or the matchmaking
 * backend, depending on the game mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A menu page for selecting a bike, or selecting a rider.
/// </summary>
public class MetroMenuSelectBike : MetroMenuPage
{
    /// <summary>
    /// Preference key under which the last unlocked bike the player selected is stored; OnStart
    /// reads it back to pick the initial bike.
    /// </summary>
    private const string BIKE_SAVE = "lastSelectedBike";
    /// <summary>
    /// Used both as the bike model's scale and as its downward offset in GetBikeVisual, so changing
    /// it moves the bike as well as resizing it.
    /// </summary>
    private const float BIKE_VISUAL_SCALE = 5.0f;
    private const float BIKE_SHOWN_SLIDER = 7.5f;
    /// <summary>
    /// Wrap width for button labels in characters; the narrower BTN_TXT_WRAP_TABLET is used when
    /// the star doubler button shares the bottom row.
    /// </summary>
    private const int BTN_TXT_WRAP = 16;
    private const int BTN_TXT_WRAP_TABLET = 9;

    /// <summary>
    /// Which of the two panel sets is on screen; ChangeState flips it and UpdateBikeVisual uses it
    /// to choose the title text.
    /// </summary>
    private enum State
    {
        bikeSelection,
        riderSelection
    }

    private GameMode _mode;

    private User _user;
    private Bike _currentBike;
    /// <summary>
    /// The most recent selected bike that is unlocked; ChangeState falls back to it so rider
    /// customization is never shown on a locked bike.
    /// </summary>
    private Bike _lastUnlockedSelectedBike;
    private GameObject _bikeGO;
    private RiderController _rider;

    private MetroStatusBar _statusBar;

    /// <summary>
    /// The button currently in the action slot of _btnsLayout; AddActionButton swaps it out on
    /// every state change.
    /// </summary>
    private MetroButton _actionBtn;
    private MetroButton _stateBtn;
    private MetroButton _starDoublerBtn;

    private MetroLabel _titleLabel;
    private MetroLayout _bikeLayout;
    private MetroLayout _btnsLayout;
    private MetroPanelBikeStats _bikeStats;
    private MetroPanelBikePaintJobs _paintJobsPanel;

    private MetroSlider _helmetSkins;
    private MetroSlider _bodySkins;
    private MetroSliderBikes _bikeSelector;
    private MetroSpacer _helmetsLayout;
    private MetroSpacer _skinsLayout;
    private MetroWidget _bikeVisual;

    private LicenseID _license;
    private State _state;
    private BlackMarketOffer _blackMarketOffer;

    /// <summary>
    /// Set once a panel swap starts and cleared only by the stats panel's slide callback, so
    /// ChangeState ignores clicks while the animation runs.
    /// </summary>
    private bool _isChangingState = false;

    // Creator must call this method at creation to set game mode and current user.
    public void Setup(GameMode mode, User user = null)
    {
        // A friend game with no user only logs a warning; setup continues and PlayFunc later
        // passes the null user to CreateFriendMatch.
        if (mode == GameMode.multiplayerFriend && user == null)
        {
            Debug.LogWarning("Must have a user if trying to create a friend game!");
        }

        _mode = mode;
        _user = user;

        _state = State.bikeSelection;
    }

    protected override void OnStart()
    {
        PrefabSingleton<MusicManager>.Instance.PlayTitleMusic();

        // The offer is generated before the bike widgets exist; AddActionButton reads
        // _blackMarketOffer to decide whether a locked bike can be bought and at what price.
        _blackMarketOffer = AutoSingleton<BlackMarketManager>.Instance.GenerateBlackMarketOffer();
        if(_blackMarketOffer != null)
        {
            StartCoroutine(RunBlackMarketOffer());
        }

        // find bike, using saved bike as default
        _currentBike = AutoSingleton<BikesManager>.Instance.GetAllBikes().Find(
            b => b.BikeConfig.BikeID == Preference.GetString(BIKE_SAVE, AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0].BikeConfig.BikeID)
        );
        // Starts equal to _currentBike, on the assumption that the saved or default bike is
        // unlocked.
        _lastUnlockedSelectedBike = _currentBike;

        _license = MissionManager.GetCurrentLicenseID();

        AddSlice9Background(MetroSkin.Slice9BackgroundGrid, MetroSlice9.Slice9Content.full);

        // The rider layout must exist before the bike layout because LayoutChilds moves
        // _helmetsLayout and _skinsLayout, and GetBikeVisual (called while building the bike
        // layout) sets up the _rider that UpdateBikeVisual later skins.
        CreateRiderCustomizationLayout();
        CreateBikeSelectionLayout();

        // Unsubscribed in Cleanup; the handler only reacts to the star doubler purchase.
        SystemEvents.PurchaseSuccessful += OnPurchaseSuccessful;
        AutoSingleton<RateGameManager>.Instance.RateGame();
        base.OnStart();
    }

    /// <summary>
    /// Waits one second and then pushes a popup for the offered bike, once per offer; the shown
    /// flag is saved right away, so a repeat visit does not show it again.
    /// </summary>
    private IEnumerator RunBlackMarketOffer()
    {
        if(_blackMarketOffer.HasOfferBeenShown == false)
        {
            yield return new WaitForSeconds(1f);
            // Converts the discount factor to a whole percentage, e.g. Discount 0.75 gives (1 -
            // 0.75) * 100 = 25, and Abs keeps it positive if the factor is above 1.
            int discount = Mathf.RoundToInt(Mathf.Abs((1f - _blackMarketOffer.Discount) * 100));
            MetroIcon icon = MetroIconBike.Create(_blackMarketOffer.Bike, 0.8f);
            icon.SetOffset(new Vector3(0f, -0.5f, -1f));
            MetroPopupOffer popup = Create<MetroPopupOffer>().Setup(
                "txt_blackMarketTitle",
                icon,
                "txt_blackMarketMsg",
                "txt_blackMarketSeeOffer",
                () =>
                {
                    // Seeing the offer scrolls the slider to the offered bike and selects it,
                    // which rebuilds the panels and shows a buy button at the offer price.
                    FocusOnBike(_blackMarketOffer.Bike);
                    OnBikeSelection(_blackMarketOffer.Bike);
                },
                string.Format(StringLocalizationExtension.Localize("txt_blackMarketDiscount"), discount),
                null
            );
            AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
            _blackMarketOffer.HasOfferBeenShown = true;
            AutoSingleton<BlackMarketManager>.Instance.Save();
        }
    }

    /// <summary>
    /// The index comes from GetAllBikes because the slider was filled by iterating that same list
    /// in order, so list index and slider item index match.
    /// </summary>
    private void FocusOnBike(Bike bike)
    {
        int nextIndex = AutoSingleton<BikesManager>.Instance.GetAllBikes().FindIndex(b => b.BikeConfig.BikeID == bike.BikeConfig.BikeID);
        _bikeSelector.SetSelectedItem(nextIndex);
    }

    protected override void Cleanup()
    {
        SystemEvents.PurchaseSuccessful -= OnPurchaseSuccessful;
        base.Cleanup();
    }

    private void CreateBikeSelectionLayout()
	{
		MetroLayout overallLayout = MetroLayout.Create(Direction.vertical);
		Add(overallLayout);

		// Top section
		MetroLayout topLayout = MetroLayout.Create(Direction.horizontal);
		topLayout.SetMass(0.1f);
		overallLayout.Add(topLayout);

		// A license unlocked through the status bar is routed to OnLicenseUnlocked, which
		// refreshes the slider and action button after the popup.
		_statusBar = MetroStatusBar.Create(AutoSingleton<LevelsManager>.Instance.Current, true, true);
		_statusBar.LicenseWidget.OnLicenseUnlocked += OnLicenseUnlocked;
		topLayout.Add(_statusBar);

		// Middle section
		CreateBikeSelectionMiddleSection(overallLayout);

		// Bottom section
		CreateBottomSection(overallLayout);
	}
	
	private void CreateBikeSelectionMiddleSection(MetroLayout layout)
	{
        // The middle row splits its width 0.3 / 0.4 / 0.3 between the stats panel, the bike visual
        // and the paint jobs panel; these three are the widgets OnBikeSelection replaces.
        _bikeLayout = MetroLayout.Create(Direction.horizontal);
        _bikeLayout.SetMass(0.6f);
        layout.Add(_bikeLayout);

        _bikeStats = MetroPanelBikeStats.Create(_currentBike);
        _bikeStats.SetMass(0.3f);
        _bikeLayout.Add(_bikeStats);

        _bikeVisual = GetBikeVisual(_currentBike);
        _bikeVisual.SetMass(0.4f);
        _bikeLayout.Add(_bikeVisual);

        _paintJobsPanel = MetroPanelBikePaintJobs.Create(_currentBike);
        _paintJobsPanel.SetMass(0.3f);
        _paintJobsPanel.OnPaintJobSelection += UpdatePaintJob;
        _bikeLayout.Add(_paintJobsPanel);

        // Spacers of this mass are added before and after the bikes to pad both ends of the
        // slider.
        float spacerMass = 3.25f;

        int index = AutoSingleton<BikesManager>.Instance.GetAllBikes().FindIndex(b => b.BikeConfig.BikeID == _currentBike.BikeConfig.BikeID);
        // The slider opens on the current bike's index and shows BIKE_SHOWN_SLIDER items' worth of
        // width.
        _bikeSelector = MetroSliderBikes.Create(Direction.horizontal, BIKE_SHOWN_SLIDER, index);
        _bikeSelector.SetMass(0.15f);
        layout.Add(_bikeSelector);
        _bikeSelector.Add(MetroSpacer.Create(spacerMass));
        foreach (Bike bike in AutoSingleton<BikesManager>.Instance.GetAllBikes())
        {
            // Only the current bike is flagged as selected; each bike entry calls OnBikeSelection
            // when chosen.
            _bikeSelector.AddBike(bike, bike.BikeConfig.BikeID == _currentBike.BikeConfig.BikeID, OnBikeSelection);
        }
        _bikeSelector.Add(MetroSpacer.Create(spacerMass));
    }

    /// <summary>
    /// Creates the bottom section of the screen (change state, action button) layout
    /// </summary>
    private void CreateBottomSection(MetroLayout layout)
	{
		// Bottom row order is spacer, optional star doubler button and spacer, state button,
		// spacer, action button, spacer.
		_btnsLayout = MetroLayout.Create(Direction.horizontal);
		_btnsLayout.SetMass(0.15f);
		layout.Add(_btnsLayout);

		// Left button
		_btnsLayout.Add(MetroSpacer.Create(0.15f));

		// The star doubler button is created only while the upgrade can still be bought;
		// OnPurchaseSuccessful removes it after a purchase.
		if (AutoSingleton<IAPManager>.Instance.IsStarDoublerUpgradeAvailable())
		{
			string starDoublerBtnTxt = StringWrappingExtension.Wrap(StringLocalizationExtension.Localize("txt_otherStarDoubler"), BTN_TXT_WRAP_TABLET);
			_starDoublerBtn = MetroSkin.CreateMenuButton(starDoublerBtnTxt, MenuSpriteID.ICONX2, 1.4f, false);
			_starDoublerBtn.OnButtonClicked += delegate
			{
				MetroPopupOffer popup = Create<MetroPopupOffer>().Setup(
					"txt_offerStarDoublerTitle",
					MetroIcon.Create(MenuSpriteID.ICONX2, 2f),
					"txt_offerStarDoublerMsg",
					"txt_purchase",
					() => { AutoSingleton<IAPManager>.Instance.BuyStarDoublerUpgrade(); },
					string.Empty,
					AutoSingleton<IAPManager>.Instance.GetStarDoublerUpgrade()
				);
				AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
			};
            _starDoublerBtn.Label.AlignmentOffset = 1f;
            _starDoublerBtn.Label.SetFont(MetroSkin.FontSmall);
            _starDoublerBtn.Label.SetColor(MetroSkin.DefaultButtonTextColor);
            _starDoublerBtn.Label.AddOutline();
            _starDoublerBtn.Label.SetOutlineColor(Color.white);
			_btnsLayout.Add(_starDoublerBtn);

			MetroSpacer spacer = MetroSpacer.Create(0.05f);
			_btnsLayout.Add(spacer);
		}

		_stateBtn = MetroSkin.CreateMenuButton("txt_biker", MenuSpriteID.ICONCUSTOMIZERIDER, 1.5f, false);
		_stateBtn.OnButtonClicked += ChangeState;
		AddAvailableSkinsBadge(_stateBtn);
		_btnsLayout.Add(_stateBtn);

		_btnsLayout.Add(MetroSpacer.Create(0.05f));

		// init is true only here, so the first action button is added rather than replaced and
		// gets the navigator's default focus.
		AddActionButton(_btnsLayout,true);

		_btnsLayout.Add(MetroSpacer.Create(0.15f));
	}

	/// <summary>
	/// Counts skins in every section except invalid that are still locked, affordable with current
	/// loot, and whose level requirement does not exceed the player's current level, then badges
	/// the parent with that count.
	/// </summary>
	private void AddAvailableSkinsBadge(MetroWidget parent)
    {
        int count = 0;
        foreach (SkinSection section in System.Enum.GetValues(typeof(SkinSection)))
        {
            if (section != SkinSection.invalid)
            {
                count += AutoSingleton<SkinsManager>.Instance.GetSkins(section).FindAll(
                    (sc) =>
                    {
                        return !AutoSingleton<SkinsManager>.Instance.IsSkinUnlocked(sc.SkinID) &&
                                AutoSingleton<LootManager>.Instance.CanAfford(sc.Price) &&
                                !(sc.Level > AutoSingleton<LevelsManager>.Instance.Current.Value);
                    }
                ).Count;
            }
        }

        if (count > 0)
        {
            // Counts up to 10 show as the number; from 11 on the badge reads "10+".
            string displayText = count > 10 ? "10+" : count.ToString();
            MetroBadge badge = MetroBadge.Create(displayText, MenuSpriteID.ICONITEMPURCHASEDSMALL, false, 1.5f);
            parent.Add(badge);
        }
    }

    private void OnPurchaseSuccessful(IAP iap)
    {
        // _starDoublerBtn is null when the upgrade was not offered at build time, in which case
        // nothing is removed.
        if (iap.LootItemID == "starDoubler" && _starDoublerBtn != null)
        {
            _btnsLayout.Remove(_starDoublerBtn).Destroy();
            _btnsLayout.Reflow();
        }
    }

	/// <summary>
	/// Builds the helmet and body skin panels on either side of a 0.4 gap left for the bike visual;
	/// they are laid out in place and moved off screen by LayoutChilds.
	/// </summary>
	private void CreateRiderCustomizationLayout()
	{
		MetroLayout overallLayout = MetroLayout.Create(Direction.vertical);
		Add(overallLayout);

		overallLayout.Add(MetroSpacer.Create(0.1f));

		MetroLayout detailLayout = MetroLayout.Create(Direction.horizontal);
		detailLayout.SetMass(0.75f);
		overallLayout.Add(detailLayout);
		
		_helmetsLayout = MetroSpacer.Create(0.3f);
		_helmetsLayout.SetPadding(1f, 2f);
		_helmetsLayout.AddSlice9Background(MetroSkin.Slice9MenuFrame, MetroSlice9.Slice9Content.full);
		detailLayout.Add(_helmetsLayout);

		detailLayout.Add(MetroSpacer.Create(0.4f));

		_skinsLayout = MetroSpacer.Create(0.3f);
		_skinsLayout.SetPadding(1f, 2f);
		_skinsLayout.AddSlice9Background(MetroSkin.Slice9MenuFrame, MetroSlice9.Slice9Content.full);
		detailLayout.Add(_skinsLayout);

		// Helmet layout content
		MetroViewport helmetsViewport = MetroViewport.Create(MetroSkin.ClippedGUILayer2);
		helmetsViewport.SetStyle(MetroStyle.Transparent);
		helmetsViewport.SetPadding(1.5f, 0.2f);
		_helmetsLayout.Add(helmetsViewport);

		_helmetSkins = GetBikerSkinsSlider(true);
		helmetsViewport.Add(_helmetSkins);

		// Skins layout content
		MetroViewport skinsViewport = MetroViewport.Create(MetroSkin.ClippedGUILayer3);
		skinsViewport.SetStyle(MetroStyle.Transparent);
		skinsViewport.SetPadding(1.5f, 0.2f);
		_skinsLayout.Add(skinsViewport);

		_bodySkins = GetBikerSkinsSlider(false);
		skinsViewport.Add(_bodySkins);

		overallLayout.Add(MetroSpacer.Create(0.15f));
	}

	/// <summary>
	/// After every normal layout pass the rider panels are pushed two zone widths outward, helmets
	/// to the left and skins to the right, and nudged in depth, so they start hidden;
	/// TransitRiderCustomizationSections later slides them back by the same distance.
	/// </summary>
	public override void LayoutChilds()
	{
		base.LayoutChilds();

		_helmetsLayout.transform.localPosition -= new Vector3((_helmetsLayout.ZoneWidth * 2f), 0f, 0.1f);
		_skinsLayout.transform.localPosition += new Vector3((_skinsLayout.ZoneWidth * 2f), 0f ,0.1f);
	}

	/// <summary>
	/// Builds the centre column of title, separator and bike with rider, and as a side effect
	/// replaces _titleLabel, _bikeGO and _rider with the new ones, which later UpdateBikeVisual
	/// calls rely on.
	/// </summary>
	private MetroWidget GetBikeVisual(Bike bike)
	{
		MetroLayout bikeLayout = MetroLayout.Create(Direction.vertical);
		bikeLayout.Add(MetroSpacer.Create(0.025f));

		// Title
		_titleLabel = MetroLabel.Create(bike.BikeConfig.DisplayName);
		_titleLabel.SetStyle(MetroStyle.CenteredTitle);
		_titleLabel.SetMass(0.12f);
		bikeLayout.Add(_titleLabel);

		// Simple separator
		MetroSpacer separator = MetroSpacer.Create(0.05f);
		separator.AddSlice9Background(MetroSkin.Slice9Separator, MetroSlice9.Slice9Content.full);
		bikeLayout.Add(separator);

		// Rider animation
		MetroSpacer riderLayout = MetroSpacer.Create(0.8f);
		bikeLayout.Add(riderLayout);

		// Bike
		_bikeGO = bike.VisualInstance;
		_bikeGO.transform.localScale = Vector3.one * BIKE_VISUAL_SCALE;
		_bikeGO.transform.localPosition = _bikeGO.transform.localPosition + new Vector3(0f, -BIKE_VISUAL_SCALE, 0);
		GameObject riderGO = Instantiate(Resources.Load("Basic/MenuRider"), Vector3.zero, Quaternion.identity) as GameObject;
		riderGO.transform.parent = _bikeGO.transform;
		_rider = riderGO.GetComponent<RiderController>();
        // The rider is dressed with the currently equipped skins and uses the bike's head angle
        // limits.
        _rider.Setup(_bikeGO, AutoSingleton<SkinsManager>.Instance.GetCurrentSkins(), bike.BikeConfig.HeadMinAngle, bike.BikeConfig.HeadMaxAngle, bike.BikeConfig.HeadTargetAngle);

		riderLayout.Add(MetroIcon.Create(_bikeGO, BIKE_VISUAL_SCALE));
		riderLayout.transform.localPosition = new Vector3(0f, 0f, -0.1f);

		return bikeLayout;
	}

	/// <summary>
	/// Handler for the paint jobs panel: it acts only when the chosen paint job differs from the
	/// bike's current one and every listed manager singleton already exists.
	/// </summary>
	private void UpdatePaintJob(Bike bike, PaintJobConfig paintJob, bool isUnlocked)
	{
        if (paintJob.PaintJobID != bike.PaintJobConfig.PaintJobID && AutoSingleton<BikesManager>.IsCreated() &&
            AutoSingleton<SkinsManager>.IsCreated() && AutoSingleton<Preference>.IsCreated() && AutoSingleton<PersistenceManager>.IsCreated()
            && AutoSingleton<IAPManager>.IsCreated() && AutoSingleton<BlackMarketManager>.IsCreated() && AutoSingleton<Rooflog>.IsCreated()
            && AutoSingleton<MissionManager>.IsCreated())
        {
            // The paint job is set on the bike object even when it is not the one displayed; the
            // visual, stats and action button only refresh for _currentBike.
            bike.PaintJobConfig = paintJob;

            if (bike == _currentBike)
            {
                _bikeStats.UpdatePaintJob(paintJob);
                UpdateBikeVisual();
                // A locked paint job stays on the bike as a preview without saving; the rebuilt
                // action button then offers to buy it.
                if (isUnlocked)
                {
                    AutoSingleton<BikesManager>.Instance.Save();
                }
                AddActionButton(_btnsLayout);
            }
        }
	}

	/// <summary>
	/// Shows the license popup first; only after its animation does the slider learn the new
	/// license and the action button get rebuilt, then onProcess runs if given.
	/// </summary>
	private void OnLicenseUnlocked(LicenseID license, System.Action onProcess)
	{
		System.Action afterAnim = delegate ()
		{
			_bikeSelector.UpdateLicense(license);
			AddActionButton(_btnsLayout);

			if (onProcess != null)
			{
				onProcess();
			}
		};

		MetroPopupPage popup = Create<MetroPopupLicenseUp>().Setup(license, afterAnim, _mode);
		AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
	}

	private void UpdateBikeVisual()
	{
		// In rider mode the title shows the skin name; for example a 16-character name on a phone
		// drops from FontBig to FontDefault, and on a tablet from FontDefault to FontSmall.
		string title = _state == State.bikeSelection ? _currentBike.BikeConfig.DisplayName : AutoSingleton<SkinsManager>.Instance.GetSkinName();		
		_titleLabel.SetText(title);
        if (_state == State.riderSelection && title.Length > 15)
        {
            _titleLabel.SetFont(Device.IsTablet() ? MetroSkin.FontSmall : MetroSkin.FontDefault);
        }
        else
        {
            _titleLabel.SetFont(Device.IsTablet() ? MetroSkin.FontDefault : MetroSkin.FontBig);
        }

		// ApplyPaintJob returns the object to keep, and it is stored back into _bikeGO.
		_bikeGO = _currentBike.ApplyPaintJob(_bikeGO);

		// Equipped skins are applied first and previewed skins last, so a preview is laid over the
		// equipped set.
		foreach (var skin in AutoSingleton<SkinsManager>.Instance.GetCurrentSkins())
		{
			_rider.ApplySkin(skin.Value);
		}

		foreach (var skin in AutoSingleton<SkinsManager>.Instance.GetPreviewedSkins())
		{
			_rider.ApplySkin(skin.Value);
		}
	}

	/// <summary>
	/// Add an action button, which corresponds to unlock license/buy bike/buy skin/select.
	/// </summary>
	private void AddActionButton(MetroLayout layout, bool init = false)
	{		
		// Four cases build the button: locked bike with license reached or on offer gives buy;
		// locked bike without license gives a locked button; unlocked bike with locked paint job
		// gives buy paint job; otherwise play.
		MetroButton btn = null;
		
		if (!AutoSingleton<BikesManager>.Instance.IsBikeUnlocked(_currentBike))
		{
			if (_currentBike.BikeConfig.LicenseID <= _license || 
                (_blackMarketOffer != null && _blackMarketOffer.Bike.BikeConfig.BikeID == _currentBike.BikeConfig.BikeID))
			{
				string buyTxt = StringLocalizationExtension.Localize("txt_buy");
                // The black market price replaces the catalogue price only when the offer is for
                // this bike.
                Price price = _blackMarketOffer != null && _currentBike.BikeConfig.BikeID == _blackMarketOffer.Bike.BikeConfig.BikeID ? _blackMarketOffer.Price : _currentBike.BikeConfig.Price;

                // Calculate if we have enough room to show the star icon at the end
                float aspectRatio = (float)Screen.width / Screen.height;
                // True for aspect ratios up to 1.75, the narrower screens where the buy text may
                // not fit.
                bool isNarrowScreen = aspectRatio <= 1.75f;
                int totalChars = buyTxt.Length + price.Amount.ToString().Length;
                bool starDoublerAvail = AutoSingleton<IAPManager>.Instance.IsStarDoublerUpgradeAvailable();
                // The threshold is 6 or 10 characters on tablets and 7 or 12 on phones, the
                // smaller when the star doubler button takes room; e.g. on a 1.6 phone screen
                // without it, a 3-character buy text and a 4-digit price total 7, under 12, so the
                // star stays.
                bool hideStarIcon = isNarrowScreen && totalChars >= (Device.IsTablet() ? starDoublerAvail ? 6 : 10 : starDoublerAvail ? 7 : 12);

				btn = MetroButtonBuy.Create(buyTxt, price, () => { BuyCurrentBike(); } , true, !hideStarIcon);
			}
			else
			{
                bool starDoublerAvail = AutoSingleton<IAPManager>.Instance.IsStarDoublerUpgradeAvailable();
                string lockedText = StringWrappingExtension.Wrap(StringLocalizationExtension.Localize("txt_selectBikeLicenseRequired"), starDoublerAvail ? BTN_TXT_WRAP_TABLET : BTN_TXT_WRAP);
                
				btn = MetroSkin.CreateMenuButton(lockedText, MenuSpriteID.ICONLICENSEREQUIRED, 1.5f, false);
				btn.Label.AlignmentOffset = 1.25f;
				btn.OnButtonClicked += delegate
				{
					System.Action onRequirementSolved = delegate
					{
						// Once the license requirement is met the page refreshes its cached
						// license and sets the status bar license widget to full.
						_license = MissionManager.GetCurrentLicenseID();
						_statusBar.LicenseWidget.SetNewValue(1f);
					};

					MetroPopupLicenseLocked popup = Create<MetroPopupLicenseLocked>().Setup(_currentBike, onRequirementSolved);
					AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
				};
				btn.SetStyle(MetroStyle.Locked);
				btn.Label.SetFont(starDoublerAvail ? MetroSkin.FontSmall : MetroSkin.FontDefault);
			}
		}
		else
		{
			if (AutoSingleton<BikesManager>.Instance.IsPaintJobUnlocked(_currentBike.PaintJobConfig.PaintJobID) == false)
			{
				// Buying a paint job unlocks it, marks the previewed paint job unlocked in the
				// panel and rebuilds this button, which then becomes play.
				btn = MetroButtonBuy.Create("txt_buy", _currentBike.PaintJobConfig.Price, delegate
				{
                    GameEvents.OnPaintJobPurchased(_currentBike.PaintJobConfig);
                    AutoSingleton<Rooflog>.Instance.LogFlurryEvent("paintJobPurchase");
					AutoSingleton<BikesManager>.Instance.AddPaintJob(_currentBike.PaintJobConfig.PaintJobID);
					_paintJobsPanel.UnlockPreviewedPaintJob();
					AddActionButton(_btnsLayout);
				});
			}
			else
			{
				btn = MetroSkin.CreateMenuButton("txt_play", MenuSpriteID.ICONPLAY, 1.5f, false);
				btn.SetStyle(MetroStyle.Highlight);
				btn.OnButtonClicked += delegate { PlayFunc(_currentBike); };
			}
		}

		// The first call adds the button; later calls swap it into the same slot and destroy the
		// old one, so the row order set up in CreateBottomSection is kept.
		if (_actionBtn == null)
		{
			layout.Add(btn);
		}
		else
		{			
			layout.Replace(_actionBtn, btn).Destroy();
		}
		_actionBtn = btn;

		if (init)
		{
            _actionBtn.IsDefaultNavigatorKey = true;
			// Keyboard or controller navigation starts on the action button when the page opens.
			_navigator.SetCurrentFocus(_actionBtn);
		}
	}

	/// <summary>
	/// Single player loads the game directly; the three multiplayer modes send the bike and paint
	/// job IDs to the matchmaking backend and cover the page with a loading overlay. Any other mode
	/// does nothing.
	/// </summary>
	private void PlayFunc(Bike bike)
	{
		switch (_mode)
		{
			case GameMode.single:
				AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigGame(bike,GameMode.single,null),false);
				break;
			case GameMode.multiplayerRematch:
				AutoSingleton<BackendMatchupManager>.Instance.Rematch(bike.BikeConfig.BikeID, bike.PaintJobConfig.PaintJobID);
				ShowLoadingOverlay();
				break;
			case GameMode.multiplayerFriend:
				AutoSingleton<BackendMatchupManager>.Instance.CreateFriendMatch(_user, bike.BikeConfig.BikeID, bike.PaintJobConfig.PaintJobID);
				ShowLoadingOverlay();
				break;
			case GameMode.multiplayerRandom:
				AutoSingleton<BackendMatchupManager>.Instance.CreateRandomMatch(bike.BikeConfig.BikeID, bike.PaintJobConfig.PaintJobID);
				ShowLoadingOverlay();
				break;
		}
	}

	private void ShowLoadingOverlay()
	{
		AutoSingleton<MetroMenuStack>.Instance.Push(Create<MetroMenuLoadingOverlay>().Setup());
	}

	/// <summary>
	/// Unlocks the bike and then rebuilds what depends on its locked state: the paint jobs panel,
	/// the slider entry and the action button. The bike becomes the saved selection.
	/// </summary>
	private void BuyCurrentBike()
	{
		GameEvents.OnBikePurchased(_currentBike.BikeConfig);
        AutoSingleton<Rooflog>.Instance.LogFlurryEvent("bikePurchase");
        AutoSingleton<BikesManager>.Instance.UnlockBike(_currentBike);

        MetroPanelBikePaintJobs paintJobsPanel = MetroPanelBikePaintJobs.Create(_currentBike);
        paintJobsPanel.OnPaintJobSelection += UpdatePaintJob;
        _bikeLayout.Replace(_paintJobsPanel, paintJobsPanel).Destroy();
        _paintJobsPanel = paintJobsPanel;

        _bikeSelector.UnlockSelectedBike();
        AddActionButton(_btnsLayout);
		
        _lastUnlockedSelectedBike = _currentBike;
        Preference.SetString(BIKE_SAVE, _lastUnlockedSelectedBike.BikeConfig.BikeID);
	}

	/// <summary>
	/// A bike got selected by its slider widget
	/// </summary>
	private void OnBikeSelection(Bike bike)
	{
		if (bike == _currentBike)
		{
			return;
		}

		// Create new widgets
		MetroWidget bikeVisual = GetBikeVisual(bike);
		MetroPanelBikePaintJobs paintJobsPanel = MetroPanelBikePaintJobs.Create(bike);
		paintJobsPanel.OnPaintJobSelection += UpdatePaintJob;
		MetroPanelBikeStats statsPanel = MetroPanelBikeStats.Create(bike);		

		_currentBike = bike;
		AddActionButton(_btnsLayout);
		_bikeLayout.Replace(_paintJobsPanel, paintJobsPanel).Destroy();
		_bikeLayout.Replace(_bikeVisual, bikeVisual).Destroy();
		_bikeLayout.Replace(_bikeStats, statsPanel).Destroy();

		// Only unlocked bikes are remembered, so browsing a locked bike leaves the saved selection
		// and ChangeState's fallback unchanged.
		if (AutoSingleton<BikesManager>.Instance.IsBikeUnlocked(bike))
		{
			_lastUnlockedSelectedBike = bike;
			Preference.SetString(BIKE_SAVE, _lastUnlockedSelectedBike.BikeConfig.BikeID);
		}

		_bikeVisual = bikeVisual;
		_paintJobsPanel = paintJobsPanel;
		_bikeStats = statsPanel;

		Reflow();
	}

	/// <summary>
	/// Toggles between bike and rider views. Either way a locked bike on display is first swapped
	/// back to the last unlocked one, both panel sets start sliding, the state button is rebuilt
	/// with the other label, and the title is refreshed for the new state.
	/// </summary>
	private void ChangeState()
	{
		if (_isChangingState)
		{
			return;
		}

		if (_state == State.bikeSelection)
		{
			if (_currentBike.BikeConfig.BikeID != _lastUnlockedSelectedBike.BikeConfig.BikeID)
			{
				OnBikeSelection(_lastUnlockedSelectedBike);
			}

			TransitBikeSelectionSections(false);
			TransitRiderCustomizationSections(true);

			string bikeBtnTxt = StringWrappingExtension.Wrap(StringLocalizationExtension.Localize("txt_selectBikeMyBike"), Device.IsTablet() && AutoSingleton<IAPManager>.Instance.IsStarDoublerUpgradeAvailable() ? BTN_TXT_WRAP_TABLET : BTN_TXT_WRAP);
			MetroButton btn = MetroSkin.CreateMenuButton(bikeBtnTxt, MenuSpriteID.ICONCHANGEBIKE, 1.5f, false);
			btn.OnButtonClicked += ChangeState;
			_btnsLayout.Replace(_stateBtn, btn).Destroy();
			_stateBtn = btn;

			_state = State.riderSelection;
		}
		else
		{
			if (_currentBike.BikeConfig.BikeID != _lastUnlockedSelectedBike.BikeConfig.BikeID)
			{
				OnBikeSelection(_lastUnlockedSelectedBike);
			}

			TransitBikeSelectionSections(true);
			TransitRiderCustomizationSections(false);

			// Previewed skins are cleared before the sliders refresh, so leaving rider mode drops
			// unpurchased previews from the rider.
			AutoSingleton<SkinsManager>.Instance.ClearPreviewedSkin(SkinSection.invalid);

			_helmetSkins.Refresh();
			_bodySkins.Refresh();

			MetroButton btn = MetroSkin.CreateMenuButton("txt_biker", MenuSpriteID.ICONCUSTOMIZERIDER, 1.5f, false);
			btn.OnButtonClicked += ChangeState;
			AddAvailableSkinsBadge(btn);
			_btnsLayout.Replace(_stateBtn, btn).Destroy();
			_stateBtn = btn;

			// Rescrolls the slider to the bike that may have been reset above.
			FocusOnBike(_currentBike);

			_state = State.bikeSelection;
		}

		// Set after the coroutines start; it is cleared by the callback on the stats panel slide.
		_isChangingState = true;

		UpdateBikeVisual();
	}

	/// <summary>
	/// dir of 2 hides and -2 shows: stats slide left, paint jobs right and the slider down by its
	/// height plus the button row's height, each by twice the size; e.g. hiding a stats panel of
	/// width 10 moves it 20 units left.
	/// </summary>
	private void TransitBikeSelectionSections(bool show)
	{
		float dir = show ? -2.0f : 2.0f;

		Vector3 targetPos = _bikeStats.transform.localPosition - new Vector3(_bikeStats.ZoneWidth * dir, 0, 0);
		StartCoroutine(BerpFromTo(_bikeStats, _bikeStats.transform.localPosition, targetPos, delegate() { _isChangingState = false; }));

		targetPos = _paintJobsPanel.transform.localPosition + new Vector3(_paintJobsPanel.ZoneWidth * dir, 0, 0);
		StartCoroutine(BerpFromTo(_paintJobsPanel, _paintJobsPanel.transform.localPosition, targetPos));

		Vector3 currentPos = _bikeSelector.transform.localPosition;
		// The slider is moved to depth 0.3 before its slide starts.
		_bikeSelector.transform.localPosition = new Vector3(currentPos.x, currentPos.y, 0.3f);
		targetPos = _bikeSelector.transform.localPosition - new Vector3(0, (_bikeSelector.ZoneHeight + _btnsLayout.ZoneHeight) * dir, 0);
		StartCoroutine(BerpFromTo(_bikeSelector, _bikeSelector.transform.localPosition, targetPos));
	}

	/// <summary>
	/// Mirror of the bike panel slide: showing moves helmets right and skins left by two zone
	/// widths, undoing the offset LayoutChilds applied.
	/// </summary>
	private void TransitRiderCustomizationSections(bool show)
	{
		float dir = show ? -2.0f : 2.0f;

		Vector3 targetPos = _helmetsLayout.transform.localPosition - new Vector3(_helmetsLayout.ZoneWidth * dir, 0, 0);
		StartCoroutine(BerpFromTo(_helmetsLayout, _helmetsLayout.transform.localPosition, targetPos));

		targetPos = _skinsLayout.transform.localPosition + new Vector3(_skinsLayout.ZoneWidth * dir, 0, 0);
		StartCoroutine(BerpFromTo(_skinsLayout, _skinsLayout.transform.localPosition, targetPos));
	}

	/// <summary>
	/// Each frame places the widget at from + (to - from) * Berp(progress), with progress from 0 to
	/// 1 over MetroAnimationDuration; the final assignment lands it exactly on to before after
	/// runs.
	/// </summary>
	protected IEnumerator BerpFromTo(MetroWidget widget, Vector3 from, Vector3 to, System.Action after = null)
	{
		Vector3 dTo = to - from;
		RealtimeDuration delay = new RealtimeDuration(MetroSkin.MetroAnimationDuration);

		while (!delay.IsDone())
		{
			float x = Mathfx.Berp(0, 1, delay.Value01());

			widget.transform.localPosition = from + dTo * x;
			yield return null;
		}
		widget.transform.localPosition = to;

		if (after != null)
		{
			after();
		}
	}

	/// <summary>
	/// The slider is returned empty and filled over the next frames by AddSkinsEntries; it is 4.5
	/// units tall on tablets and 3.5 otherwise.
	/// </summary>
	private MetroSlider GetBikerSkinsSlider(bool helmets)
	{
		MetroSlider slider = MetroSlider.Create(Direction.vertical, Device.IsTablet() ? 4.5f : 3.5f);
		StartCoroutine(AddSkinsEntries(slider, helmets));

		return slider;
	}

	/// <summary>
	/// Adds one skin entry per frame; entries that come back null are skipped.
	/// </summary>
	private IEnumerator AddSkinsEntries(MetroSlider slider, bool helmets)
	{
		int skinShown = 0;

		List<SkinConfig> skins = AutoSingleton<SkinsManager>.Instance.GetSkins(helmets ? SkinSection.helmet : SkinSection.skin);
		foreach (var skin in skins)
		{
			bool isUnlocked = AutoSingleton<SkinsManager>.Instance.IsSkinUnlocked(skin.SkinID);
			MetroPanelSkinEntry entry = MetroPanelSkinEntry.Create(skin, isUnlocked);
			if (entry != null)
			{
				entry.OnEquip += delegate { UpdateBikeVisual(); };
				slider.Add(entry);
				skinShown++;

				// The parent is reflowed after every sixth shown entry, e.g. the 6th and 12th, and
				// once more at the end, so the list grows on screen while it loads.
				if (skinShown % 6 == 0)
				{
					slider.Parent.Reflow();
				}
			}
			yield return null;
		}
		slider.Parent.Reflow();
	}
}
