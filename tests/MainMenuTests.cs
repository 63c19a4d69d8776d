/*
 * Walks the main menu through clicks and key presses, checking the page on top of the menu stack
 * after each. Each click is followed by one frame, while Escape needs two before the stack
 * changes. Multiplayer stays locked until the player has enough XP and the menu is reloaded.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	private static void Click(string text)
	{
		Assert.True(MenuScreen.Click(text), text + " not on screen:\n" + MenuScreen.Print());
		PlayerLoop.Frame(PlayerLoop.FrameTime);
	}

	private static MetroMenuPage Top
	{
		get { return AutoSingleton<MetroMenuStack>.Instance.Peek(); }
	}

	[Fact]
	public void TheStartEndsOnTheMainMenuWhosePagesOpenAndCloseAgain()
	{
		Boot();
		Assert.IsType<MetroMenuMain>(Top);
		string screen = MenuScreen.Print();
		Assert.Contains("\"Google Play\"", screen);
		Assert.Contains("\"Facebook\"", screen);

		Click("Multiplayer");
		// A new player sees the multiplayer lock notice, which OK closes.
		Assert.Contains("\"Multiplayer locked\"", MenuScreen.Print());
		Click("OK");

		Click("Single player");
		// OK closes a notice shown before the bike selection page.
		Click("OK");
		Assert.IsType<MetroMenuSelectBike>(Top);
		Click("MenuSprite/buttonBack");
		Click("Single player");
		Assert.IsType<MetroMenuSelectBike>(Top);
		Input.Press(KeyCode.Escape);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Assert.IsType<MetroMenuMain>(Top);

		Click("MenuSprite/buttonOptions");
		Assert.IsType<MetroMenuOptions>(Top);
		Click("MenuSprite/buttonBack");

		Click("More games");
		// With no content for more games only a log line results, and no badge is drawn.
		Assert.Contains("PlayHaven: no content for more_games.", Log);
		Assert.DoesNotContain("MetroBadge", MenuScreen.Print());

		// Both buttons are gone once clicked, so their sign-ins appear to have taken effect.
		Click("Facebook");
		Click("Google Play");
		screen = MenuScreen.Print();
		Assert.DoesNotContain("\"Facebook\"", screen);
		Assert.DoesNotContain("\"Google Play\"", screen);
	}

	[Fact]
	public void EscapeAsksBeforeQuittingAndNoStays()
	{
		Boot();
		Input.Press(KeyCode.Escape);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Assert.Contains("\"Do you really want to quit?\"", MenuScreen.Print());
		Click("No");
		Assert.IsType<MetroMenuMain>(Top);

		Input.Press(KeyCode.Escape);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Click("Yes");
		Assert.True(Application.IsQuitting);
	}

	[Fact]
	public void MultiplayerOpensTheLobbyFromTheUnlockLevel()
	{
		Boot();
		// 300 XP reaches level 3, since level 2 begins at 100 and has a 200 gap; the menu is then
		// reloaded so it shows the unlock.
		AutoSingleton<LevelsManager>.Instance.RegisterXP(300);
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.mainMenu), false);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Click("Multiplayer");
		Click("OK");
		Assert.IsType<MetroMenuLobby>(Top);
	}
}
