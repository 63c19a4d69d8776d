/*
 * Changes the options menu by clicking it and checks what the persistence manager keeps, including
 * after a restart through Boot. OpenOptions loads the menu straight at the options page. The Maps
 * list, Feedback, Stats and Credits are opened from there and left by Back or Escape.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class OptionsTests : GameTest
{
	private static void OpenOptions()
	{
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.options), false);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
	}

	private static void Click(string text)
	{
		Assert.True(MenuScreen.Click(text), text + " not on screen:\n" + MenuScreen.Print());
		PlayerLoop.Frame(PlayerLoop.FrameTime);
	}

	private static void Press(KeyCode key)
	{
		Input.Press(key);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		// Escape needs two frames before the stack has changed.
		PlayerLoop.Frame(PlayerLoop.FrameTime);
	}

	[Fact]
	public void TogglesAndLanguageAreSavedAcrossARestart()
	{
		Boot();
		OpenOptions();
		Click("Sound on");
		Click("Music on");
		Click("Notifications");
		Click("Inverted controls");
		// Each click flips its toggle, so the sound label now reads off.
		Assert.Contains("\"Sound off\"", MenuScreen.Print());

		Boot();
		OpenOptions();
		PersistenceManager settings = AutoSingleton<PersistenceManager>.Instance;
		// Sound and music switched off are saved as a volume of 0.
		Assert.Equal(0, settings.SoundsVolume);
		Assert.Equal(0, settings.MusicVolume);
		Assert.False(settings.UseNotifications);
		Assert.True(settings.UseInvertedControl);
		string screen = MenuScreen.Print();
		Assert.Contains("\"Sound off\"", screen);
		Assert.Contains("\"Music off\"", screen);

		// The language button shows the current language and cycles on each click, changing every
		// label.
		Click("English");
		screen = MenuScreen.Print();
		Assert.Contains("\"Français\"", screen);
		Assert.Contains("\"Son désactivé\"", screen);
		Click("Français");
		Assert.Contains("\"Sound off\"", MenuScreen.Print());
	}

	[Fact]
	public void MapsListSavesTheRemovedLocationsAndThoseAreNeverPicked()
	{
		Boot();
		OpenOptions();
		Click("Maps");
		string screen = MenuScreen.Print();
		// The maps are listed in the order City, Desert, Forest.
		Assert.True(screen.IndexOf("\"City\"") < screen.IndexOf("\"Desert\"") && screen.IndexOf("\"Desert\"") < screen.IndexOf("\"Forest\""), screen);
		Click("Desert");
		Click("Forest");
		Click("Apply");
		// Only Apply saves, and the unticked maps are stored as lowercase location ids.
		Assert.Equal(new ArrayList { "desert", "forest" }, AutoSingleton<PersistenceManager>.Instance.RemovedLocations);
		for (int i = 0; i < 10; i++)
		{
			// With two of the three maps removed, ten random picks are all city.
			Assert.Equal("city", LocationFactory.CreateRandom(true).ID);
		}

		// Back leaves the list as it was saved.
		Click("Maps");
		// Escape leaves without saving, so City stays selectable and two maps stay removed.
		Click("City");
		Press(KeyCode.Escape);
		Assert.IsType<MetroMenuOptions>(AutoSingleton<MetroMenuStack>.Instance.Peek());
		Assert.Equal(2, AutoSingleton<PersistenceManager>.Instance.RemovedLocations.Count);

		// With every map unticked, Play still reaches the run.
		Click("Maps");
		Click("City");
		Click("Apply");
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.singlePlayerBikeSelection), false);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Click("Play");
		Assert.IsType<SingleplayerGameHud>(AutoSingleton<MetroMenuStack>.Instance.Peek());
	}

	[Fact]
	public void FeedbackOpensAMailWithItsSubjectAndBodyEncoded()
	{
		Boot();
		OpenOptions();
		Click("Feedback");
		// The mail link is taken from the log, up to the end of its line.
		string url = Log.Substring(Log.IndexOf("mailto:")).Split('\n')[0];
		Assert.DoesNotContain(" ", url);
		// The body shows the space as %20, the colon as %3A and the line break as %0A.
		Assert.Contains("&body=Tell%20us%20what%20you%20think%3A%0A", url);
	}

	[Fact]
	public void StatsAndCreditsOpenFromOptionsAndGoBack()
	{
		Boot();
		Bike tiny = AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0];
		GameStatsManager stats = AutoSingleton<GameStatsManager>.Instance;
		stats.CurrentRun.RecordDistance(tiny, 420);
		// The two 1 km times are on different bikes, 45 s and 30 s.
		stats.CurrentRun.Record1kTime(tiny, 45f);
		stats.CurrentRun.Record1kTime(AutoSingleton<BikesManager>.Instance.GetAllBikes()[1], 30f);
		stats.EndGame(tiny);
		OpenOptions();

		Click("Stats");
		Assert.IsType<MetroMenuStats>(AutoSingleton<MetroMenuStack>.Instance.Peek());
		Assert.Matches("\"maxDistance\"\\s+MetroLabel \"420\"", MenuScreen.Print());
		// Overall, the fastest of the two bikes' 1 km times, in tenths of a second.
		Assert.Matches("\"best1kTime\"\\s+MetroLabel \"300\"", MenuScreen.Print());
		Click("Back");
		Assert.IsType<MetroMenuOptions>(AutoSingleton<MetroMenuStack>.Instance.Peek());

		Click("Credits");
		Assert.Contains("\"Thank you for playing!\"", MenuScreen.Print());
		Press(KeyCode.Escape);
		Assert.IsType<MetroMenuOptions>(AutoSingleton<MetroMenuStack>.Instance.Peek());
	}
}
