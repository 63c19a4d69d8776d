/*
 * Plays the single-player run and the slam tutorial through the menus by clicking labels found on
 * screen and pressing keys, while the test loop advances frames. Top reads the page on top of the
 * menu stack. Bike searches the scene for the bike each time it is read, so both follow the scene
 * after a retry or a reload. Play boots, seeds the random generator, loads the menu that leads to
 * bike selection and clicks Play. The tests then pause, resume, retry, crash, run out of gas and
 * slam.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The single-player run and the slam tutorial, from the start as the player reaches them.
/// </summary>
public class RunTests : GameTest
{
	private static MetroMenuPage Top
	{
		get { return AutoSingleton<MetroMenuStack>.Instance.Peek(); }
	}

	private static BikeController Bike
	{
		get { return Object.FindObjectOfType<BikeController>(); }
	}

	private static void Click(string text)
	{
		// Fails with the printed screen when the text is not found, then runs one frame so the
		// click's effect shows.
		Assert.True(MenuScreen.Click(text), text + " not on screen:\n" + MenuScreen.Print());
		PlayerLoop.Frame(PlayerLoop.FrameTime);
	}

	private static void Press(KeyCode key)
	{
		// Two frames follow the key press before the caller reads the result.
		Input.Press(key);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
	}

	private static void RunUntil(System.Func<bool> done, float seconds)
	{
		for (float t = 0f; t < seconds && !done(); t += PlayerLoop.FrameTime)
		{
			PlayerLoop.Frame(PlayerLoop.FrameTime);
		}
		// On failure the message prints the whole screen, so the page shown at the time can be
		// seen.
		Assert.True(done(), "not within " + seconds + " s:\n" + MenuScreen.Print());
	}

	private void Play()
	{
		Boot();
		Random.seed = 7;
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.singlePlayerBikeSelection), false);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Click("Play");
	}

	[Fact]
	public void TheRunFromPlayPausesResumesRetriesAndEndsOnTheEndScreen()
	{
		Play();
		// A gas can picked up on the way would bring its tutorial over the end screen.
		Preference.SetString("tutorialShown_" + TutorialType.firstCanPowerup, "1");
		PlayerLoop.Run(2f);
		Assert.IsType<SingleplayerGameHud>(Top);
		// The HUD distance label must be a positive whole number of metres, such as "37 m". "0 m"
		// fails the pattern.
		Assert.Matches("MetroLabel \"[1-9][0-9]* m\"", MenuScreen.Print());
		Assert.True(Bike.BikeGas.GetGas01() < 1f);

		Press(KeyCode.Escape);
		Assert.IsType<MetroMenuSingleplayerPause>(Top);
		Vector3 paused = Bike.Position;
		PlayerLoop.Run(1f);
		// While paused, the bike's position stays exactly the same for a second.
		Assert.Equal(paused, Bike.Position);
		Click("Resume");
		PlayerLoop.Run(0.5f);
		Assert.True(Bike.Position.x > paused.x);

		Press(KeyCode.Escape);
		// Restart asks for confirmation. After Continue the run starts over, so the bike is back
		// behind where it was paused.
		Click("MenuSprite/iconRestart");
		Click("Continue");
		Assert.IsType<SingleplayerGameHud>(Top);
		Assert.True(Bike.Position.x < paused.x);

		RunUntil(() => Top is MetroMenuSingleModeEndRun, 60f);
		// One more frame passes after the end page appears, before Skip is clicked.
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Click("Skip");
		RunUntil(() => MenuScreen.Print().Contains("\"Retry\""), 3f);
	}

	[Fact]
	public void ACrashAtSpeedEndsTheRunWithTheDistanceTheRiderWentAfterIt()
	{
		Play();
		PlayerLoop.Run(2f);
		Bike.Crash();
		RunUntil(() => Top is MetroMenuSingleModeEndRun, 30f);
		// A positive overall maximum shows the rider travelled some distance after the crash.
		Assert.True(AutoSingleton<GameStatsManager>.Instance.Overall.GetMax(GameStats.BikeStats.Type.afterCrashMaxDistance) > 0);
	}

	[Fact]
	public void ABikeOutOfGasThatStopsOnFlatGroundEndsTheRun()
	{
		Play();
		// Waits for setup to end, then holds the bike still at 25 m as kinematic, so it uses up
		// its gas without moving. Once empty, it is released with a slow 3 m/s push and must stop
		// and end the run within 20 s.
		RunUntil(() => !Bike.IsInSetup, 5f);
		Bike.Rigidbody.transform.position = new Vector3(25f, 1.2f, 0f);
		Bike.Rigidbody.isKinematic = true;
		RunUntil(() => !Bike.HasGas(), 60f);
		Bike.Rigidbody.isKinematic = false;
		Bike.Rigidbody.velocity = new Vector3(3f, 0f, 0f);
		RunUntil(() => Top is MetroMenuSingleModeEndRun, 20f);
	}

	[Fact]
	public void ChangeBikeFromThePauseLeavesTheRunForBikeSelection()
	{
		Play();
		PlayerLoop.Run(1f);
		Press(KeyCode.Escape);
		Click("MenuSprite/iconChangeBike");
		Click("Cancel");
		Assert.IsType<MetroMenuSingleplayerPause>(Top);
		Click("MenuSprite/iconChangeBike");
		Click("Continue");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.IsType<MetroMenuSelectBike>(Top);
		// Leaving the run through Change Bike must also leave the game unpaused.
		Assert.False(AutoSingleton<PauseManager>.Instance.IsPaused());
	}

	/// <summary>
	/// The player's jumps, made here by lifting the bike into the air.
	/// </summary>
	private static void JumpAndSlam()
	{
		// Space is held through the jump and its landing, then for 0.2 s more before release, and
		// 0.3 s more run after that.
		Input.Hold(KeyCode.Space);
		Jump();
		PlayerLoop.Run(0.2f);
		Input.Release(KeyCode.Space);
		PlayerLoop.Run(0.3f);
	}

	private static void Jump()
	{
		// The bike is lifted 8 m and given 10 m/s forward. It must leave the ground within 1 s and
		// land again within 3 s.
		Bike.Rigidbody.transform.position += new Vector3(0f, 8f, 0f);
		Bike.Rigidbody.velocity = new Vector3(10f, 0f, 0f);
		RunUntil(() => !Bike.IsTouchingGround(), 1f);
		RunUntil(() => Bike.IsTouchingGround(), 3f);
	}

	[Fact]
	public void TheSlamTutorialFromOptionsEndsAfterThreeSlamsAndACrashStartsItOver()
	{
		Boot();
		Random.seed = 7;
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.options), false);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Click("Tutorial");
		PlayerLoop.Run(2f);
		Click("OK");
		Assert.IsType<SlamTutorialHud>(Top);

		JumpAndSlam();
		Assert.Equal(1, AutoSingleton<SlamTutorialGameManager>.Instance.SlamCount);
		Assert.Contains("\"Slams 1/3\"", MenuScreen.Print());
		// A landing without the slam held does not count.
		Jump();
		PlayerLoop.Run(0.5f);
		Assert.Equal(1, AutoSingleton<SlamTutorialGameManager>.Instance.SlamCount);

		// A crash resets the slam count to 0. OK is then clicked to go on.
		Bike.Crash();
		PlayerLoop.Run(3f);
		Assert.Equal(0, AutoSingleton<SlamTutorialGameManager>.Instance.SlamCount);
		Click("OK");

		// At most five tries to reach three slams. If they fall short, the wait for Done below
		// fails.
		for (int jumps = 0; AutoSingleton<SlamTutorialGameManager>.Instance.SlamCount < 3 && jumps < 5; jumps++)
		{
			JumpAndSlam();
		}
		RunUntil(() => MenuScreen.Print().Contains("\"Done\""), 3f);
		Click("Done");
		RunUntil(() => Top is MetroMenuOptions, 5f);
	}
}
