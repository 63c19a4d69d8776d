/*
 * Checks bike ownership across fresh boots of the game: unlocks and paint jobs set in one boot
 * must still hold after the next, and an owned bike whose prefab path no longer resolves drops
 * out. It also round-trips a bike through JSON text with its missions. Finally it checks that
 * locations the player removed persist and stay out of the random pick.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class BikesTests : GameTest
{
	[Fact]
	public void FirstStartOwnsTheFreeBikesAndUnlocksSurviveARestart()
	{
		Boot();
		BikesManager bikes = AutoSingleton<BikesManager>.Instance;
		Assert.Equal(new[] { "Tiny" }, bikes.GetUnlockedBikes().ConvertAll(b => b.BikeConfig.BikeID));
		Assert.Equal("TinyBlue", bikes.GetUnlockedBikes()[0].PaintJobConfig.PaintJobID);
		Assert.Equal(new[] { "Dirt450cc", "Rocket" }, bikes.GetLockedBikes().ConvertAll(b => b.BikeConfig.BikeID));

		// The locked list is in the order asserted above, so index 0 unlocks Dirt450cc.
		bikes.UnlockBike(bikes.GetLockedBikes()[0]);
		bikes.AddPaintJob("TinyYellow");
		Bike tiny = bikes.GetAllBikes().Find(b => b.BikeConfig.BikeID == "Tiny");
		bikes.SetBikePaintJob(tiny, Database.PaintJobsDB.GetPaintJobConfig("TinyYellow"));

		Boot();
		// The singleton is read again after each Boot so the assertions see what that boot loaded.
		bikes = AutoSingleton<BikesManager>.Instance;
		Assert.Equal(new[] { "Tiny", "Dirt450cc" }, bikes.GetUnlockedBikes().ConvertAll(b => b.BikeConfig.BikeID));
		Assert.True(bikes.IsPaintJobUnlocked("TinyYellow"));
		Assert.Equal("TinyYellow", bikes.GetUnlockedBikes()[0].PaintJobConfig.PaintJobID);

		// An owned bike whose prefabs are gone leaves the catalogue, and the game still starts.
		string table = (string)((TextAsset)Resources.Load("Bikes")).text.hashtableFromJson()["Content"];
		// Only Dirt450cc's prefab path changes, so Tiny stays owned while Dirt450cc, though
		// unlocked earlier, is gone.
		PutBackendConfig("Bikes", table.Replace("Bikes/Dirt450cc", "Bikes/Missing"));
		Boot();
		bikes = AutoSingleton<BikesManager>.Instance;
		Assert.Equal(new[] { "Tiny" }, bikes.GetUnlockedBikes().ConvertAll(b => b.BikeConfig.BikeID));
	}

	[Fact]
	public void BikeComesBackFromJsonWithItsPaintJobAndMissions()
	{
		Boot();
		Bike bike = BikesFactory.Create("Rocket", "RocketWhite");
		AutoSingleton<MissionManager>.Instance.OnGameStarted(bike);
		AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordDistance(bike, 200);
		AutoSingleton<MissionManager>.Instance.EndGame(bike);
		// Added straight to the list so the completed IDs have something to carry through
		// serialisation.
		bike.CompletedMissionIDs.Add("flip2");

		// Goes through JSON text, not just the Hashtable, so both toJson and hashtableFromJson
		// take part.
		Bike copy = Bike.FromJsonData(bike.ToJsonData().toJson().hashtableFromJson());

		Assert.Equal("RocketWhite", copy.PaintJobConfig.PaintJobID);
		Assert.Equal(bike.CurrentMissions.ConvertAll(m => m.MissionID), copy.CurrentMissions.ConvertAll(m => m.MissionID));
		Assert.Equal(new[] { "flip2" }, copy.CompletedMissionIDs);
		// The travel mission carries its distance over: 300 more metres complete it.
		Mission travel = copy.CurrentMissions.Find(m => m.MissionID == "travel500");
		AutoSingleton<MissionManager>.Instance.OnGameStarted(copy);
		AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordDistance(copy, 300);
		Assert.True(travel.Completed);

		Hashtable unknown = bike.ToJsonData();
		unknown["PaintJobID"] = "NoSuchPaintJob";
		// An unknown paint job gives null rather than a bike without one.
		Assert.Null(Bike.FromJsonData(unknown));
	}

	[Fact]
	public void RandomLocationLeavesOutTheOnesThePlayerRemoved()
	{
		Boot();
		// Set in one boot and read after the next, so the removal must persist.
		AutoSingleton<PersistenceManager>.Instance.RemovedLocations = new ArrayList { "desert", "forest" };

		Boot();
		Location location = LocationFactory.CreateRandom(true);
		// With desert and forest removed, the test expects city every time.
		Assert.Equal("city", location.ID);
		Assert.Equal("txt_locationCity", location.DisplayName);
	}
}
