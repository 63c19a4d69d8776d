using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The Pickups table's star lines and gas cans along the road, picked up by a bike carried along
/// the ground.
/// </summary>
public class PickupsTests : GameTest
{
	private static BikeController Bike
	{
		get { return Object.FindObjectOfType<BikeController>(); }
	}

	private static int RunStat(GameStats.BikeStats.Type type)
	{
		return AutoSingleton<GameStatsManager>.Instance.CurrentRun.GetValue(Bike.Bike, type);
	}

	/// <summary>
	/// Carries the bike along the ground, two metres a frame, from x until done or to the end.
	/// </summary>
	private static void Slide(float x, float end, System.Func<bool> done)
	{
		Bike.Rigidbody.isKinematic = true;
		for (; x < end && !done(); x += 2f)
		{
			Bike.Rigidbody.transform.position = new Vector3(x, AutoSingleton<GroundManager>.Instance.GetGroundHeight(x) + 1.5f, 0f);
			Bike.Rigidbody.transform.rotation = Quaternion.identity;
			PlayerLoop.Frame(PlayerLoop.FrameTime);
		}
		Assert.True(done(), "not by " + end + " m");
	}

	private void Play()
	{
		Boot();
		Random.seed = 7;
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.singlePlayerBikeSelection), false);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Assert.True(MenuScreen.Click("Play"));
		for (int i = 0; i < 600 && (Bike.IsInSetup || Bike.Position.x < 20f); i++)
		{
			PlayerLoop.Frame(PlayerLoop.FrameTime);
		}
	}

	[Fact]
	public void ASinglePlayerRoadHasStarLinesFromTheStartThenGasCans()
	{
		Play();
		Slide(0f, 3000f, () => RunStat(GameStats.BikeStats.Type.gasCansPickedUp) > 0);
		Assert.True(Bike.Position.x > 150f - Bike.Settings._magnetReach);
		int stars = RunStat(GameStats.BikeStats.Type.starsPickedUp);
		Assert.True(stars >= 5 && stars % 5 == 0, stars + " stars");
	}

	[Fact]
	public void AGasCanFillsAHalfEmptyTankByItsValueAndTheEndScreenThenShowsItsTutorial()
	{
		Play();
		Bike.Rigidbody.isKinematic = true;
		for (int i = 0; i < 6000 && Bike.BikeGas.GetGas01() > 0.5f; i++)
		{
			PlayerLoop.Frame(PlayerLoop.FrameTime);
		}
		float before = 0f;
		Slide(25f, 3000f, () =>
		{
			if (RunStat(GameStats.BikeStats.Type.gasCansPickedUp) > 0)
			{
				return true;
			}
			before = Bike.BikeGas.GetGas01();
			return false;
		});
		Assert.InRange((Bike.BikeGas.GetGas01() - before) * Bike.Settings._gasFullAmount, 4.9f, 5f);

		Bike.Rigidbody.isKinematic = false;
		Bike.Crash();
		for (int i = 0; i < 3600 && !MenuScreen.Print().Contains("\"Gas can\""); i++)
		{
			MenuScreen.Click("Continue");
			PlayerLoop.Frame(PlayerLoop.FrameTime);
		}
		Assert.Contains("\"Gas can\"", MenuScreen.Print());
	}

	/// <summary>
	/// What a bike carried down a road made from the seed meets: where it picks up each star and
	/// gas can, and the ground's height on the way. Another ride draws from the game's generator as
	/// it goes, as its crashes and effects would.
	/// </summary>
	private List<string> Road(GameMode mode, int seed, bool anotherRide = false)
	{
		Boot();
		Bike bike = AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0];
		BikeController controller = bike.GameInstance.GetComponent<BikeController>();
		controller.Setup(bike);
		PrefabSingleton<CameraGame>.Instance.SetTarget(controller.transform);
		SeedUtil.SetSeed(seed);
		AutoSingleton<WorldManager>.Instance.Create(mode, true, false, true);
		AutoSingleton<GameStatsManager>.Instance.OnGameStarted(bike);
		List<string> road = new List<string>();
		string last = string.Empty;
		Slide(0f, 1000f, () =>
		{
			float x = Bike.Position.x;
			if (anotherRide)
			{
				Random.Range(0, 10);
			}
			string picked = RunStat(GameStats.BikeStats.Type.starsPickedUp) + " stars " + RunStat(GameStats.BikeStats.Type.gasCansPickedUp) + " gas";
			if (picked != last)
			{
				road.Add(x + ": " + picked);
				last = picked;
			}
			road.Add(x + ": ground " + AutoSingleton<GroundManager>.Instance.GetGroundHeight(x));
			return x >= 998f;
		});
		road.Add(RunStat(GameStats.BikeStats.Type.gasCansPickedUp) + " gas cans");
		return road;
	}

	[Fact]
	public void TheSameSeedMakesTheSameRoadAndAMultiplayerRoadHasNoSinglePlayerPickups()
	{
		List<string> road = Road(GameMode.multiplayerRandom, 5);
		Assert.Equal(road, Road(GameMode.multiplayerRandom, 5, true));
		Assert.Equal("0 gas cans", road[road.Count - 1]);
		road = Road(GameMode.single, 5);
		Assert.NotEqual("0 gas cans", road[road.Count - 1]);
	}
}
