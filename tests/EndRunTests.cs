/*
 * Exercises the single-player end screen without driving a bike. Start boots and takes the first
 * unlocked bike. EndRun then records stats, mission progress, loot and XP on the shared singletons
 * and pushes a MetroMenuSingleModeEndRun set up with numbers read around those steps. Tests
 * advance PlayerLoop time, click labels through MenuScreen and match its printed tree to check
 * counts, stamps, level-up popups and tutorials. Start must come before EndRun, since _bike and
 * the singletons come from that boot; a Click advances one frame, and longer Run calls let the
 * screen's timed steps finish.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EndRunTests : GameTest
{
	/// <summary>
	/// Set by Start and used by every EndRun call.
	/// </summary>
	private Bike _bike;

	private static void Click(string text)
	{
		Assert.True(MenuScreen.Click(text), text + " not on screen:\n" + MenuScreen.Print());
		PlayerLoop.Frame(PlayerLoop.FrameTime);
	}

	/// <summary>
	/// A run as the single-player run records and ends it, then its end screen, as the run pushes it.
	/// </summary>
	private void EndRun(int distance, int stars, Action<GameStats> record = null)
	{
		GameStatsManager stats = AutoSingleton<GameStatsManager>.Instance;
		MissionManager missions = AutoSingleton<MissionManager>.Instance;
		LootManager loot = AutoSingleton<LootManager>.Instance;
		LevelsManager levels = AutoSingleton<LevelsManager>.Instance;
		// Both managers must see the start before anything is recorded on CurrentRun.
		stats.OnGameStarted(_bike);
		missions.OnGameStarted(_bike);
		stats.CurrentRun.RecordDistance(_bike, distance);
		stats.CurrentRun.RecordStarsPickedUp(_bike, stars);
		if (record != null)
		{
			record(stats.CurrentRun);
		}
		// Stars are added as loot before the screen is built, doubled once the star doubler is
		// known: 15 stars give 30.
		loot.Add(new Inventory(LootItemFactory.Create("star"), stars * (loot.KnowsItem(LootItemFactory.Create("starDoubler")) ? 2 : 1)));
		// Read before EndGame, so the screen compares against the best from earlier runs.
		int previousBest = stats.Overall.GetMax(GameStats.BikeStats.Type.maxDistance);
		stats.EndGame(_bike);
		missions.EndGame(_bike);
		// Read after EndGame but before missions are achieved and XP and rewards are redeemed, so
		// the screen can count up from them.
		int previousBucks = loot.Get(LootItemFactory.Create("buck")).Amount;
		int previousStars = loot.Get(LootItemFactory.Create("star")).Amount;
		// Copied so the screen gets the missions as they stood before stamping.
		List<Mission> currentMissions = new List<Mission>(_bike.CurrentMissions);
		int previousStamps = MissionManager.GetStampCount();
		int stampsBefore = missions.AchieveCompletedMissions(_bike);
		Level previousLevel = levels.Current;
		// One XP per 10 m, rounded down: 550 m gives 55, 1200 m gives 120 and 3500 m gives 350.
		int xpGained = distance / 10;
		// Level-up rewards are redeemed only when RegisterXP reports a new level.
		if (levels.RegisterXP(xpGained))
		{
			levels.GetCurrentLevelUpRewards().ForEach(rewards => rewards.ForEach(r => r.Redeem()));
		}
		// Given the stamp counts after and before achieving; a null result redeems nothing.
		List<Reward> missionRewards = missions.GetReward(MissionManager.GetStampCount(), stampsBefore);
		if (missionRewards != null)
		{
			missionRewards.ForEach(r => r.Redeem());
		}
		MetroMenuSingleModeEndRun endRun = MetroMenuPage.Create<MetroMenuSingleModeEndRun>();
		endRun.Setup(_bike, distance, distance, previousBest, previousLevel, xpGained, previousBucks, previousStars, stars, previousStamps, currentMissions);
		AutoSingleton<MetroMenuStack>.Instance.Push(endRun, MetroAnimation.slideDown);
		// One frame so the pushed page is on screen before the test prints it.
		PlayerLoop.Frame(PlayerLoop.FrameTime);
	}

	private void Start()
	{
		Boot();
		_bike = AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0];
	}

	private static MetroMenuPage Top
	{
		get { return AutoSingleton<MetroMenuStack>.Instance.Peek(); }
	}

	/// <summary>
	/// The end screen's tutorials seen before, so that they keep off a screen tested for the rest.
	/// </summary>
	private static void TutorialsSeen()
	{
		foreach (TutorialType type in Enum.GetValues(typeof(TutorialType)))
		{
			Preference.SetString("tutorialShown_" + type, "1");
		}
	}

	[Fact]
	public void TheScreenCountsTheDistanceThenShowsTheNewBestAndTheStars()
	{
		Start();
		EndRun(550, 20);
		PlayerLoop.Run(0.9f);
		// Part way through the count, the label reads a number from 100 to 499 m, not yet 550.
		Assert.Matches("MetroLabel \"[1-4][0-9][0-9] m\"", MenuScreen.Print());
		PlayerLoop.Run(4f);
		string screen = MenuScreen.Print();
		// The printed tree's indentation is part of the match, so the label must sit under the
		// high-score icon.
		Assert.Contains("<GameSprite/iconNewHighScoreEn>\n                MetroLabel \"550 m\"", screen);
		Assert.Contains("\"Best: 550 m\"", screen);
		Assert.Contains("<MenuSprite/iconStars>\n                  MetroLabel \"20\"", screen);
		Assert.Contains("\"Retry\"", screen);
	}

	[Fact]
	public void ALevelUpShowsItsRewardsAndTheBarAddsThem()
	{
		Start();
		TutorialsSeen();
		EndRun(1200, 0);
		PlayerLoop.Run(3f);
		Assert.IsType<MetroPopupRewards>(Top);
		string screen = MenuScreen.Print();
		Assert.Contains("\"You reached level 2!\"", screen);
		// Reaching level 2 rewards 20, and the bar shows the same 20 once Continue is clicked.
		Assert.Contains("\"x20\"", screen);
		Click("Continue");
		PlayerLoop.Run(3f);
		screen = MenuScreen.Print();
		Assert.Matches("levelMeterIcon>\\s+MetroLabel \"2\"", screen);
		Assert.Matches("MetroWidgetInventory\\s+MetroLayout\\s+MetroLabel \"20\"", screen);
		Assert.Contains("\"Retry\"", screen);
	}

	[Fact]
	public void CompletedMissionsAreStampedAndAFullRowGivesTheMissionsReward()
	{
		Start();
		EndRun(550, 20);
		Assert.Contains("\"Travel 300 m in one run\"", MenuScreen.Print());
		PlayerLoop.Run(5f);
		string screen = MenuScreen.Print();
		// Counts stamp sprites: this run stamped three missions, and the travel mission's place is
		// taken by a new one.
		Assert.Equal(3, screen.Split("<GameSprite/missionStamp>").Length - 1);
		Assert.Contains("\"Get 3 s of air in one jump\"", screen);
		Assert.DoesNotContain("\"Travel 300 m in one run\"", screen);

		Click("Retry");
		// A 3 s jump and a double flip add two more stamps, five in all, which earns the missions
		// reward.
		EndRun(100, 0, run => { run.RecordJumpLength(_bike, 3); run.RecordMostFlip(_bike, 2); });
		PlayerLoop.Run(4f);
		Assert.Contains("\"You earned 5 stamps!\"", MenuScreen.Print());
		Click("Continue");
		PlayerLoop.Run(2f);
		screen = MenuScreen.Print();
		Assert.Equal(5, screen.Split("<GameSprite/missionStamp>").Length - 1);
		Assert.Contains("\"Wheelie for 50 m\"", screen);
		Assert.Matches("MetroWidgetInventory\\s+MetroLayout\\s+MetroLabel \"100\"", screen);
	}

	[Fact]
	public void SkipEndsTheShowThenRetryReloadsTheRunAndTheBikeShopOpensBikeSelection()
	{
		Start();
		// Loads the Game level first, so Retry has a run to reload and the test can check the
		// level name.
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigGame(_bike, GameMode.single, null), false);
		EndRun(550, 20);
		Click("Skip");
		PlayerLoop.Run(0.5f);
		Assert.Contains("<GameSprite/missionStamp>", MenuScreen.Print());
		Click("Retry");
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.IsType<SingleplayerGameHud>(Top);

		EndRun(100, 0);
		Click("Skip");
		PlayerLoop.Run(0.5f);
		Click("Bike shop");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.IsType<MetroMenuSelectBike>(Top);
	}

	[Fact]
	public void AShorterRunKeepsTheBest()
	{
		Start();
		EndRun(550, 0);
		Click("Skip");
		PlayerLoop.Run(0.5f);
		Click("Retry");
		// 300 m is shorter than the 550 best, so no new-high-score icon appears.
		EndRun(300, 0);
		PlayerLoop.Run(5f);
		string screen = MenuScreen.Print();
		Assert.Contains("\"300 m\"", screen);
		Assert.Contains("\"Best: 550 m\"", screen);
		Assert.DoesNotContain("iconNewHighScore", screen);
	}

	[Fact]
	public void EachLevelReachedShowsItsRewardsAndTheThirdUnlocksMultiplayer()
	{
		Start();
		TutorialsSeen();
		EndRun(3500, 0);
		PlayerLoop.Run(3f);
		Assert.Contains("\"You reached level 2!\"", MenuScreen.Print());
		Click("Continue");
		PlayerLoop.Run(2f);
		Assert.Contains("\"You reached level 3!\"", MenuScreen.Print());
		Click("Continue");
		PlayerLoop.Run(4f);
		string screen = MenuScreen.Print();
		Assert.Matches("levelMeterIcon>\\s+MetroLabel \"3\"", screen);
		// No lock icon remains once level 3 is reached.
		Assert.DoesNotContain("iconLock", screen);
		// 3500 m gives 350 XP, enough for two level-ups, each shown and continued in turn.
		Assert.Equal(350, AutoSingleton<LevelsManager>.Instance.Current.GetXP());
	}

	[Fact]
	public void TheStarDoublerDoublesTheStarsShown()
	{
		Start();
		AutoSingleton<LootManager>.Instance.Add(new Inventory(LootItemFactory.Create("starDoubler"), 1));
		EndRun(100, 15);
		PlayerLoop.Run(5f);
		string screen = MenuScreen.Print();
		Assert.Contains("<GameSprite/x2>", screen);
		Assert.Contains("<MenuSprite/iconStars>\n                  MetroLabel \"30\"", screen);
		// The loot holds the doubled 30 too, as EndRun added it.
		Assert.Equal(30, AutoSingleton<LootManager>.Instance.Get(LootItemFactory.Create("star")).Amount);
	}

	[Fact]
	public void EachTutorialShowsOnceAfterTheRunThatMetWhatItNamesOneAtATime()
	{
		Start();
		// A gas can picked up, and 60 stars: the spring's price, not the overdrive's.
		EndRun(100, 60, run => run.RecordGasCanPickedUp(_bike));
		PlayerLoop.Run(4f);
		Assert.Contains("\"Gas can\"", MenuScreen.Print());
		Click("OK");
		Assert.Contains("\"Spring\"", MenuScreen.Print());
		Click("OK");
		PlayerLoop.Run(2f);
		Assert.Contains("\"Retry\"", MenuScreen.Print());

		// 110 stars and level 2: the overdrive's, then the slam's, which goes on to the bike page.
		Click("Retry");
		EndRun(1200, 50, run => run.RecordGasCanPickedUp(_bike));
		PlayerLoop.Run(4f);
		// The level-up popup comes first, so Continue must be clicked before the tutorials show.
		Click("Continue");
		PlayerLoop.Run(1f);
		Assert.Contains("\"Overdrive\"", MenuScreen.Print());
		Click("OK");
		PlayerLoop.Run(3f);
		Assert.Contains("\"Slam\"", MenuScreen.Print());
		Click("OK");
		Assert.IsType<MetroMenuSelectBike>(Top);
		// Level 2 brings the black market's offer to that page.
		PlayerLoop.Run(1.5f);
		// Closes the black market's offer before the next run.
		Click("X");

		// The same gas can again: each tutorial has already shown once, so the end screen stays on
		// top.
		EndRun(100, 0, run => run.RecordGasCanPickedUp(_bike));
		PlayerLoop.Run(5f);
		Assert.IsType<MetroMenuSingleModeEndRun>(Top);
		Assert.Contains("\"Retry\"", MenuScreen.Print());
	}

	[Fact]
	public void AMissionCompletedDuringTheRunShowsANotification()
	{
		Start();
		// No EndRun here: the run is only started, so the notification comes while it is still
		// running.
		AutoSingleton<GameStatsManager>.Instance.OnGameStarted(_bike);
		AutoSingleton<MissionManager>.Instance.OnGameStarted(_bike);
		AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordDistance(_bike, 300);
		// One frame after the 300 m is recorded, the travel mission's notification is shown; three
		// seconds later it is gone.
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Assert.Contains("MetroWidgetNotification\n    MetroLayout\n      MetroIcon <MenuSprite/iconCheckmark>\n      MetroLabel \"Travel 300 m in one run\"", MenuScreen.Print());
		PlayerLoop.Run(3f);
		Assert.DoesNotContain("MetroWidgetNotification", MenuScreen.Print());
	}
}
