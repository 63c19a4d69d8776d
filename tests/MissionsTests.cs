/*
 * Runs missions and licences against run statistics. Ride starts a game in the stats manager and
 * then the mission manager, records statistics into the current run and ends the game in the same
 * order. Completed missions turn into stamps when achieved, stamps set the licence, and a new
 * licence replaces the bike's missions. The theory gives every mission type one mission with an
 * objective of 10, through a one-line Missions table.
 */
using System;
using System.Collections.Generic;
using Missions;
using Xunit;

public class MissionsTests : GameTest
{
	private static void Ride(Bike bike, Action<GameStats> record)
	{
		// Both managers are told of the run before anything is recorded, so the missions hear the
		// run's statistics.
		AutoSingleton<GameStatsManager>.Instance.OnGameStarted(bike);
		AutoSingleton<MissionManager>.Instance.OnGameStarted(bike);
		record(AutoSingleton<GameStatsManager>.Instance.CurrentRun);
		AutoSingleton<GameStatsManager>.Instance.EndGame(bike);
		AutoSingleton<MissionManager>.Instance.EndGame(bike);
	}

	[Fact]
	public void RunStatisticsCompleteMissionsWhoseStampsReachTheNextLicence()
	{
		Boot();
		MissionManager missions = AutoSingleton<MissionManager>.Instance;
		Bike bike = AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0];

		// 550 distance and 20 stars meet all three missions, which stay on the bike until they are
		// achieved.
		Ride(bike, run => { run.RecordDistance(bike, 550); run.RecordStarsPickedUp(bike, 20); });
		Assert.Equal(new[] { "travel500", "travelRun300", "starsRun20" }, bike.CurrentMissions.ConvertAll(m => m.MissionID));
		// The result is the stamp count before the three missions are turned into stamps.
		Assert.Equal(0, missions.AchieveCompletedMissions(bike));
		Assert.Equal(3, MissionManager.GetStampCount());
		Assert.Equal(550, AutoSingleton<GameStatsManager>.Instance.Overall.GetMax(GameStats.BikeStats.Type.maxDistance));

		Ride(bike, run => { run.RecordJumpLength(bike, 3); run.RecordMostFlip(bike, 2); });
		// previous becomes 3, and the new stamps bring the count to 5, which is licence 2.
		int previous = missions.AchieveCompletedMissions(bike);
		Assert.Equal(LicenseID.License2, MissionManager.GetCurrentLicenseID());
		// Licence 2 brings its missions to the bike, and five stamps give the missions reward.
		Assert.Equal(new[] { "wheelie50", "stars100" }, bike.CurrentMissions.ConvertAll(m => m.MissionID));
		Assert.Equal("buck - 100", Assert.Single(missions.GetReward(MissionManager.GetStampCount(), previous)).ToString());
		// A reward is given only when the count passes a threshold between the two values, so
		// equal counts give null.
		Assert.Null(missions.GetReward(MissionManager.GetStampCount(), MissionManager.GetStampCount()));

		Boot();
		Assert.Equal(LicenseID.License2, MissionManager.GetCurrentLicenseID());
		Assert.Equal(2, AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0].CurrentMissions.Count);
	}

	[Fact]
	public void LicenceIsTheHighestWhoseStampsAreReached()
	{
		Boot();
		// Licence 1 holds from 0 to 4 stamps, licence 2 begins at 5, and any count above the last
		// threshold stays at licence 5.
		Assert.Equal(LicenseID.License1, MissionManager.GetLicenseID(0));
		Assert.Equal(LicenseID.License1, MissionManager.GetLicenseID(4));
		Assert.Equal(LicenseID.License2, MissionManager.GetLicenseID(5));
		Assert.Equal(LicenseID.License4, MissionManager.GetLicenseID(29));
		Assert.Equal(LicenseID.License5, MissionManager.GetLicenseID(1000));
	}

	public static IEnumerable<object[]> EachMissionType()
	{
		// Each type with a record that falls short of an objective of 10, then one that reaches it.
		yield return Case<TravelMission>((r, b) => r.RecordDistance(b, 9), (r, b) => r.RecordDistance(b, 10));
		yield return Case<TravelMissionSingleRun>((r, b) => r.RecordDistance(b, 9), (r, b) => r.RecordDistance(b, 10));
		// Types that add up within a run reach 10 with 9 then 1; those that keep a single best
		// need the second value to be 10 itself.
		yield return Case<StarsMissionSingleRun>((r, b) => r.RecordStarsPickedUp(b, 9), (r, b) => r.RecordStarsPickedUp(b, 1));
		yield return Case<StarsMissionSingleJump>((r, b) => r.RecordStarsMadeByBikeSingleJump(b, 9), (r, b) => r.RecordStarsMadeByBikeSingleJump(b, 10));
		yield return Case<StarsMission>((r, b) => r.RecordStarsPickedUp(b, 9), (r, b) => r.RecordStarsPickedUp(b, 1));
		yield return Case<MostFlipJumpMission>((r, b) => r.RecordMostFlip(b, 9), (r, b) => r.RecordMostFlip(b, 10));
		yield return Case<AirMission>((r, b) => r.RecordJumpLength(b, 9), (r, b) => r.RecordJumpLength(b, 10));
		yield return Case<AltitudeMissionSingleJump>((r, b) => r.RecordAltitude(b, 9), (r, b) => r.RecordAltitude(b, 10));
		yield return Case<AfterCrashTravelMission>((r, b) => r.RecordAfterCrashMaxDistance(b, 9), (r, b) => r.RecordAfterCrashMaxDistance(b, 1));
		yield return Case<AfterCrashTravelMissionSingleRun>((r, b) => r.RecordAfterCrashMaxDistance(b, 9), (r, b) => r.RecordAfterCrashMaxDistance(b, 10));
		yield return Case<WheelieMission>((r, b) => r.RecordWheelie(b, 9), (r, b) => r.RecordWheelie(b, 10));
		yield return Case<ConsecutiveLandingMission>((r, b) => r.RecordConsecutiveLanding(b, 9, null), (r, b) => r.RecordConsecutiveLanding(b, 10, null));
		yield return Case<UpsideDownDistanceMission>((r, b) => r.RecordUpsideDownDistance(b, 9), (r, b) => r.RecordUpsideDownDistance(b, 10));
		yield return Case<OverdriveMission>((r, b) => Repeat(9, () => r.RecordOverdrive(b)), (r, b) => r.RecordOverdrive(b));
		yield return Case<PowerupMission>((r, b) => Repeat(9, () => r.RecordPowerupPickedUp(b)), (r, b) => r.RecordPowerupPickedUp(b));
		yield return Case<RagdollFlipsMission>((r, b) => r.RecordMostRagdollFlip(b, 9), (r, b) => r.RecordMostRagdollFlip(b, 10));
	}

	private static object[] Case<T>(Action<GameStats, Bike> shortOf, Action<GameStats, Bike> reach) where T : Mission
	{
		// The type name comes first, so it names the theory row and goes into the missions table.
		return new object[] { typeof(T).Name, shortOf, reach };
	}

	private static void Repeat(int times, Action action)
	{
		for (int i = 0; i < times; ++i)
		{
			action();
		}
	}

	[Theory]
	[MemberData(nameof(EachMissionType))]
	public void EachMissionTypeCompletesOnItsOwnStatistic(string type, Action<GameStats, Bike> shortOf, Action<GameStats, Bike> reach)
	{
		// A tab-separated table with one mission "m" of the given type, open from licence 1,
		// objective 10, priority 1.
		PutBackendConfig("Missions", "MissionID\tType\tMinimum License\tObjective\tPriority\nm\t" + type + "\tLicense1\t10\t1\n");
		Boot();
		Bike bike = AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0];
		GameStats run = null;

		Ride(bike, r => { run = r; shortOf(r, bike); });
		Mission mission = Assert.Single(bike.CurrentMissions);
		Assert.Equal(type, mission.MissionType.ToString());
		Assert.False(mission.Completed);

		// After the run the mission no longer listens.
		reach(run, bike);
		Assert.False(mission.Completed);

		// Only the mission manager starts listening again; the short and reaching records then go
		// into one run, which completes the mission.
		AutoSingleton<MissionManager>.Instance.OnGameStarted(bike);
		shortOf(AutoSingleton<GameStatsManager>.Instance.CurrentRun, bike);
		reach(AutoSingleton<GameStatsManager>.Instance.CurrentRun, bike);
		Assert.True(mission.Completed);
	}
}
