/*
 * Abstract base for the end-of-run results page. Setup stores the run figures and the pre-run
 * totals, and it has to run before OnStart, which reads them. OnStart then builds a
 * semi-transparent page with three parts: a status bar showing the pre-run level, stamps, bucks
 * and stars, a middle area and a bottom area that subclasses fill, and the subclass ShowDataCR
 * coroutine. Level-up popups go through OnLevelUp, and their close path CloseRewardsPopup credits
 * rewards to the status bar. Both methods index the current level-up rewards list with
 * _nbLvlUpHandled. BerpFromTo animates an icon's scale and then plays a stamp sound and shakes the
 * camera.
 */
using PolyGeom2D;

using Object = UnityEngine.Object;
using Vector3 = UnityEngine.Vector3;
using IEnumerator = System.Collections.IEnumerator;
using Rect = UnityEngine.Rect;
using Color = UnityEngine.Color;
using KeyCode = UnityEngine.KeyCode;

using System;
using System.Collections;
using System.Collections.Generic;

public abstract class MetroMenuEndRun : MetroMenuPage
{
	public Bike _bike;
	public Level _previousLevel;
	public MetroStatusBar _statusBar;
	public MetroButton _actionBtn;
	public List<Mission> _previousMissions; // Player missions before starting this run
	public int _distance; // Current distance
	public int _crashDistance; // Crash distance (if crashed)
	public int _nbLvlUpHandled = 0; //Number of level up displayed
	public int _previousBest; // Best before this run
	public int _previousBucks;
	public int _previousStars;
	public int _stars;
	public int _xpGained;
	public bool _isPopupShown = false;
	public bool _skip;
	public bool _rewardRedeemed;
	public int _previousStamps = 0;

	// Setup
	public void Setup(Bike bike, int distance, int crashDistance, int previousBest, Level previousLevel, int xpGained, int previousBucks, int previousStars, int stars, int previousStamps = 0, List<Mission> previousMissions = null)
	{
		// Resets the popup flag and the level-up counter along with the run values, so a reused
		// page starts with no level-ups handled.
		_bike = bike;
		_isPopupShown = false;
		_distance = distance;
		_crashDistance = crashDistance;
		_nbLvlUpHandled = 0;
		_previousBest = previousBest;
		_previousBucks = previousBucks;
		_previousMissions = previousMissions;
		_previousStars = previousStars;
		_stars = stars;
		_xpGained = xpGained;
		_previousLevel = previousLevel;
		_previousStamps = previousStamps;

	}

	protected override void OnStart()
	{
		AddSolidBackground(MetroSkin.SemiTransparent);

		MetroLayout topLayout = MetroLayout.Create(Direction.vertical);
		Add(topLayout);

		//Top
		MetroLayout topAreaLayout = MetroLayout.Create(Direction.horizontal);
		topAreaLayout.SetMass(0.1f);
		topLayout.Add(topAreaLayout);
		// The bar starts from the pre-run totals, and HandleRewards later adds bucks and stars to
		// its widgets.
		_statusBar = MetroStatusBar.Create(_previousLevel, _previousStamps, _previousBucks, _previousStars, false);
		topAreaLayout.Add(_statusBar);

		//Center
		MetroLayout centerLayout = MetroLayout.Create(Direction.vertical);
		centerLayout.SetMass(0.75f);
		topLayout.Add(centerLayout);
		SetupMiddleLayout(centerLayout);

		//Bottom layout
		MetroLayout bottomLayout = MetroLayout.Create(Direction.horizontal);
		bottomLayout.SetMass(0.15f); // 15%
		topLayout.Add(bottomLayout);
		SetupBottomLayout(bottomLayout);

		// Started only after all three areas are built and _statusBar is set.
		StartCoroutine(ShowDataCR());

		base.OnStart();
	}
	public override void Layout(Rect zone)
	{
		// After the base layout sets _childsZone, the mask quad is sized 25% larger on both axes.
		// For example, a 40 × 30 zone gives a 50 × 37.5 quad.
		base.Layout(zone);
		// Resize mask
		_quad.SetSize(_childsZone.width * 1.25f, _childsZone.height * 1.25f);
	}

	protected abstract void SetupMiddleLayout(MetroLayout middle);
	protected abstract void SetupBottomLayout(MetroLayout bottom);

	protected abstract IEnumerator ShowDataCR();


	protected virtual void OnLevelUp(int level, Action<Level> handledFunc)
	{
		// The popup shows the entry at _nbLvlUpHandled, which CloseRewardsPopup increments. With
		// two level-ups in one run, the first popup shows entry 0 and the next shows entry 1.
		List<List<Reward>> levelRewards = AutoSingleton<LevelsManager>.Instance.GetCurrentLevelUpRewards();

		MetroPopupPage popup = MetroMenuPage.Create<MetroPopupRewards>().Setup("txt_popupRewardsLevelUpTitle", string.Format("txt_popupRewardsLevelUpDescr".Localize(), level), levelRewards[_nbLvlUpHandled], delegate
		{
			CloseRewardsPopup();
			if (handledFunc != null)
			{
				// Runs only after the popup closes and receives the manager's current level.
				handledFunc(AutoSingleton<LevelsManager>.Instance.Current);
			}
		}, null);
		ShowPopup(popup);
		AutoSingleton<AchievementsManager>.Instance.CheckLevelAchievements(level);
	}


	protected void ShowPopup(MetroPopupPage popup)
	{
		AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
		_isPopupShown = true;
	}

	protected void ClosePopup()
	{
		_isPopupShown = false;
	}

	protected void SkipFunc()
	{
		_skip = true;
	}

	protected void HandleRewards(List<Reward> rewards)
	{
		foreach (Reward reward in rewards)
		{
			// Only loot rewards whose item ID is buck or star reach the status bar. Other reward
			// types and IDs are skipped.
			if (reward is LootItemReward)
			{
				//Give reward
				LootItemReward lootReward = (LootItemReward)reward;

				if (lootReward.Inventory.LootItem.ID == "buck")
				{
					_statusBar.BucksWidget.AddInventory(lootReward.Inventory);
				}
				else if (lootReward.Inventory.LootItem.ID == "star")
				{
					_statusBar.StarsWidget.AddInventory(lootReward.Inventory);
				}
			}
		}
	}

	protected void CloseRewardsPopup()
	{
		//In scene rewards already managed
		if (!_rewardRedeemed)
		{
			// Crediting is skipped once _rewardRedeemed is true. This method sets the flag after
			// crediting, and because the field is public it can also be set from outside.
			List<List<Reward>> levelRewards = AutoSingleton<LevelsManager>.Instance.GetCurrentLevelUpRewards();
			HandleRewards(levelRewards[_nbLvlUpHandled]);

			_rewardRedeemed = true;
		}
		// Incremented whether or not rewards were credited, so the next OnLevelUp reads the next
		// rewards entry.
		_nbLvlUpHandled++;

		ClosePopup();
	}

	//Berp from to :)
	protected IEnumerator BerpFromTo(MetroIcon icon, float from, float to, Action after)
	{
		yield return null;

		// For example, from 1 to 1.5 gives scaleAmount = 0.5, so the scale is 1 + 0.5 * x.
		float scaleAmount = to - from;

		RealtimeDuration delay = new RealtimeDuration(MetroSkin.MetroAnimationDuration);
		while (!delay.IsDone())
		{
			// x is the Berp-eased 0..1 progress over MetroSkin.MetroAnimationDuration in real
			// time. For example, from 1 to 1.5 at x = 0.4 gives a scale of 1.2.
			float x = Mathfx.Berp(0f, 1f, delay.Value01());

			icon.SetScale(from + scaleAmount * x);

			yield return null;
		}
		PrefabSingleton<GameSoundManager>.Instance.PlayStampSound();
		PrefabSingleton<CameraGUI>.Instance.Shake();
		// Set to the exact target because the last loop frame may stop short of x = 1.
		icon.SetScale(to);

		if (after != null)
		{
			after();
		}
	}
}
