/*
 * Shows single menu widgets and popups on their own page and checks what they print and raise: the
 * stats panel, the XP and licence bars, the gas and nitro meters, an interstitial popup, the bike
 * missions popup and the pager. Show wraps a widget in a new page pushed with no animation, so it
 * can be printed at once, and returns the widget for the test to drive. Animated widgets are
 * checked after the test loop runs for a second.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WidgetsTests : GameTest
{
	private static T Show<T>(T widget) where T : MetroWidget
	{
		MetroMenuPage page = MetroMenuPage.Create<MetroMenuPage>();
		page.Add(widget);
		AutoSingleton<MetroMenuStack>.Instance.Push(page, MetroAnimation.none);
		return widget;
	}

	[Fact]
	public void StatsWidgetShowsOneBikeOrEveryBike()
	{
		Boot();
		Bike tiny = AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0];
		Bike rocket = BikesFactory.Create("Rocket");
		GameStatsManager stats = AutoSingleton<GameStatsManager>.Instance;
		// Tiny's run has 12 stars and 300 m, and Rocket's has 5 stars and 800 m. EndGame then
		// closes the run.
		stats.CurrentRun.RecordStarsPickedUp(tiny, 12);
		stats.CurrentRun.RecordDistance(tiny, 300);
		stats.CurrentRun.RecordStarsPickedUp(rocket, 5);
		stats.CurrentRun.RecordDistance(rocket, 800);
		stats.EndGame(tiny);
		bool back = false;
		// The back callback only sets a flag, which Back must trip.
		MetroWidgetStats widget = Show(MetroWidgetStats.Create(() => back = true));

		// A bike button shows that bike's own stats: 300 m for Tiny.
		widget.RefreshPanel(MetroButtonBike.Create(tiny, 0.5f));
		string screen = MenuScreen.Print();
		Assert.Contains("\"Tiny\"", screen);
		Assert.Matches("\"maxDistance\"\\s+MetroLabel \"300\"", screen);

		// A plain button shows the overall stats: the larger distance, 800, and total stars 12 + 5
		// = 17.
		widget.RefreshPanel(MetroButton.Create());
		screen = MenuScreen.Print();
		Assert.Contains("\"Overall\"", screen);
		Assert.Matches("\"maxDistance\"\\s+MetroLabel \"800\"", screen);
		Assert.Matches("\"totalStars\"\\s+MetroLabel \"17\"", screen);

		Assert.True(MenuScreen.Click("Back"));
		Assert.True(back);
	}

	[Fact]
	public void XPBarFillsToALevelUpAndRaisesOnLevelUp()
	{
		Boot();
		MetroWidgetXPBar bar = Show(MetroWidgetXPBar.Create(new Level(50)));
		List<int> levelUps = new List<int>();
		bar.OnLevelUp += (level, next) => levelUps.Add(level);

		// Moving from 50 to 150 must raise exactly one level-up, to level 2, and stop animating
		// within the second.
		bar.SetNewValue(new Level(150));
		PlayerLoop.Run(1f);

		Assert.Equal(new[] { 2 }, levelUps);
		Assert.False(bar.IsAnimating);
		Assert.Contains("MetroLabel \"2\"", MenuScreen.Print());
	}

	[Fact]
	public void LicenceBarAdvancesToTheNextLicence()
	{
		Boot();
		MetroWidgetLicenseBar bar = Show(MetroWidgetLicenseBar.Create(3));
		Assert.Contains("<MenuSprite/iconLicense1>", MenuScreen.Print());
		List<LicenseID> unlocked = new List<LicenseID>();
		bar.OnLicenseUnlocked += (license, handled) => unlocked.Add(license);

		// A value of 1 fills the bar, so it must move from License1 to License2 and raise that
		// unlock once.
		bar.SetNewValue(1f);
		PlayerLoop.Run(1f);

		Assert.Equal(new[] { LicenseID.License2 }, unlocked);
		Assert.Contains("<MenuSprite/iconLicense2>", MenuScreen.Print());
	}

	[Fact]
	public void MeterStandsWhereItIsShownOrHiddenThroughLayoutsAndSlides()
	{
		Boot();
		MetroWidgetMeter shown = Show(MetroWidgetMeter.Create(GameSpriteID.ICONGAS, MetroSkin.Slice9StatsMeterFill, 1.5f));
		// Hidden before its first layout, as a run's HUD hides its boost meters.
		MetroWidgetMeter hidden = MetroWidgetMeter.Create(GameSpriteID.ICONNITRO, MetroSkin.Slice9StatsMeterFill, 1.5f);
		// Hidden before it is shown or laid out.
		hidden.Hide(true);
		Show(hidden);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		// Two reflows must still leave the shown meter at OffsetY, while the hidden one sits 8
		// below its own OffsetY. The 3 compares to three decimal places.
		shown.Reflow();
		shown.Reflow();
		Assert.Equal(shown.OffsetY, shown.transform.localPosition.y, 3);
		Assert.Equal(hidden.OffsetY - 8f, hidden.transform.localPosition.y, 3);

		// Hidden at once while it slides into view, it stays hidden.
		hidden.Show();
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		hidden.Hide(true);
		PlayerLoop.Run(1f);
		Assert.Equal(hidden.OffsetY - 8f, hidden.transform.localPosition.y, 3);
	}

	[Fact]
	public void InterstitialActsOnItsButtonAndDeclinesWhenClosed()
	{
		Boot();
		// Title, message and button are text keys, which the screen prints as their text.
		MetroPopupInterstitial popup = MetroMenuPage.Create<MetroPopupInterstitial>().Setup("txt_multiplayer", "txt_multiplayerLockedMsg", "txt_play");
		string clicked = null;
		popup.OnActionButtonClicked += () => clicked = "action";
		popup.OnDeclineButtonClicked += () => clicked = "decline";
		AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);

		Assert.Contains("\"Reach a higher level to unlock\nmultiplayer.\"", MenuScreen.Print());
		Assert.True(MenuScreen.Click("Play"));
		Assert.Equal("action", clicked);

		// X raises the decline handler and closes the popup, leaving the main menu on top.
		Assert.True(MenuScreen.Click("X"));
		Assert.Equal("decline", clicked);
		Assert.IsType<MetroMenuMain>(AutoSingleton<MetroMenuStack>.Instance.Peek());
	}

	[Fact]
	public void BikeMissionsPopupListsTheMissionsOrSaysTheyAreComplete()
	{
		// A tab-separated Missions table whose only row is a 500 m travel mission for License1. As
		// with the other configs in these tests, it is put before Boot.
		PutBackendConfig("Missions", "MissionID\tDescription\tType\tMinimum License\tObjective\tPriority\ntravel\ttxt_missionTravel\tTravelMission\tLicense1\t500\t1\n");
		Boot();
		Bike bike = AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0];
		MetroMenuStack stack = AutoSingleton<MetroMenuStack>.Instance;

		stack.Push(MetroMenuPage.Create<MetroPopupBikeMissionsInfo>().Setup(bike, "0 / 1"), MetroAnimation.popup);
		Assert.Contains("\"Travel a total of 500 m\"", MenuScreen.Print());
		Assert.DoesNotContain("Missions complete", MenuScreen.Print());
		MenuScreen.Click("X");

		// A run of exactly 500 m meets the objective. Once the mission is ended and achieved, the
		// popup must say the missions are complete.
		AutoSingleton<MissionManager>.Instance.OnGameStarted(bike);
		AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordDistance(bike, 500);
		AutoSingleton<MissionManager>.Instance.EndGame(bike);
		AutoSingleton<MissionManager>.Instance.AchieveCompletedMissions(bike);

		stack.Push(MetroMenuPage.Create<MetroPopupBikeMissionsInfo>().Setup(bike, "1 / 1"), MetroAnimation.popup);
		Assert.Contains("\"Missions complete\"", MenuScreen.Print());
	}

	/// <summary>
	/// A pager page that is only a label with its number. Refresh and OnEnableChange do nothing.
	/// </summary>
	private class NumberedPage : IWidgetPagerPage
	{
		private readonly int _number;

		public NumberedPage(int number)
		{
			_number = number;
		}

		public MetroWidget GetPage()
		{
			return MetroLabel.Create("Page " + _number);
		}

		public void Refresh()
		{
		}

		public void OnEnableChange(bool enable)
		{
		}
	}

	[Fact]
	public void PagerTurnsPagesAndBuildsOnlyTheNeighbours()
	{
		Boot();
		List<IWidgetPagerPage> pages = new List<IWidgetPagerPage> { new NumberedPage(1), new NumberedPage(2), new NumberedPage(3), new NumberedPage(4) };
		MetroWidgetPager pager = Show(MetroWidgetPager.Create(pages, "pager"));
		int changes = 0;
		pager.OnPageChange += () => changes++;
		// At index 0 the pager has built the neighbour, page 2, but not page 3.
		Assert.Contains("\"Page 2\"", MenuScreen.Print());
		Assert.DoesNotContain("\"Page 3\"", MenuScreen.Print());

		// Turning forward moves to index 1 and raises one change. It builds page 3 as the new
		// neighbour, and the counter shows "2 / 4", one-based.
		pager.ChangePage(true);
		PlayerLoop.Run(0.5f);

		Assert.Equal(1, pager.CurrentPage);
		Assert.Equal(1, changes);
		Assert.Contains("\"Page 3\"", MenuScreen.Print());
		Assert.Contains("\"2 / 4\"", MenuScreen.Print());

		// Two turns back from index 1 end at 0, so turning back from the first page stays there.
		pager.ChangePage(false);
		pager.ChangePage(false);
		PlayerLoop.Run(0.5f);
		Assert.Equal(0, pager.CurrentPage);
	}
}
