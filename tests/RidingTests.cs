/*
 * Drives a bike through the game's physics one frame at a time and checks riding, kickers, flips,
 * landings, crashes, slams and ghost replays. Each test starts with Ride. Ride boots the game,
 * seeds the random generator, places and sets up the first unlocked bike, builds the ground,
 * starts the run's stats and subscribes OnStunt, so every stunt event is added to _stunts.
 * RunUntil advances frames until a condition holds or a time limit passes. The condition lambdas
 * given to it also steer the bike by holding keys through Hold, so steering is decided once per
 * frame. Dispose unsubscribes the handler before the rest of the cleanup.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// A bike set up on the ground as the run sets it up, ridden with the keys the host holds.
/// </summary>
public class RidingTests : GameTest, System.IDisposable
{
	/// <summary>
	/// The bike from the latest Ride. RunStat, RunUntil's message and KeepLevel read it, so they
	/// work only after Ride.
	/// </summary>
	private BikeController _bike;
	/// <summary>
	/// Stunt IDs in the order the stunt event raised them. Each Ride clears the list, so a second
	/// Ride in one test starts it empty.
	/// </summary>
	private readonly List<StuntID> _stunts = new List<StuntID>();

	/// <summary>
	/// The ground's hills come from the game's random generator, seeded here so a ride is the same
	/// every time.
	/// </summary>
	private BikeController Ride(Vector3 position, Vector3 velocity, float rotation = 0f, int seed = 7)
	{
		Boot();
		// Set before GroundManager.Create below, so the ground built for this ride is drawn from
		// this seed. The seed is 7 unless a test passes another, such as 9 in the ragdoll test.
		Random.seed = seed;
		Bike bike = AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0];
		GameObject go = bike.GameInstance;
		go.transform.position = position;
		// Rotation is about z in degrees: 180 puts the bike upside down in the play plane.
		go.transform.rotation = Quaternion.Euler(0f, 0f, rotation);
		_bike = go.GetComponent<BikeController>();
		_bike.Setup(bike);
		_bike.Rigidbody.velocity = velocity;
		PrefabSingleton<CameraGame>.Instance.SetTarget(go.transform);
		AutoSingleton<GroundManager>.Instance.Create();
		AutoSingleton<GameStatsManager>.Instance.OnGameStarted(bike);
		_stunts.Clear();
		// Removing before adding keeps exactly one subscription when a test calls Ride twice, so
		// each stunt is recorded once.
		GameEvents.StuntEvent -= OnStunt;
		GameEvents.StuntEvent += OnStunt;
		return _bike;
	}

	/// <summary>
	/// The gap between kickers, from the backend; the ActionProps table holds them from 50 m.
	/// </summary>
	private void KickersEvery(int metres)
	{
		// Builds a tab-separated key/value table with equal minimum and maximum, so kickers come
		// exactly every `metres`: 60 gives MIN 60 and MAX 60. It is put before the Ride whose
		// ground should use it.
		PutBackendConfig("KeyValues", "Key\tValue\nACTIONPROPS_MIN_DISTANCE\t" + metres + "\nACTIONPROPS_MAX_DISTANCE\t" + metres + "\n");
	}

	private void OnStunt(Stunt stunt)
	{
		_stunts.Add(stunt.StuntID);
	}

	private int RunStat(GameStats.BikeStats.Type type)
	{
		// Reads the current run's value of one stat for the bike of the latest Ride.
		return AutoSingleton<GameStatsManager>.Instance.CurrentRun.GetValue(_bike.Bike, type);
	}

	private void RunUntil(System.Func<bool> done, float seconds)
	{
		// `done` is checked before each frame, so a condition that already holds runs no frame at
		// all. The time only bounds the loop. `done` is called once more for the assert, so a
		// steering condition such as KeepLevel acts one extra time.
		for (float t = 0f; t < seconds && !done(); t += PlayerLoop.FrameTime)
		{
			PlayerLoop.Frame(PlayerLoop.FrameTime);
		}
		Assert.True(done(), "not within " + seconds + " s: the bike is at " + _bike.Position);
	}

	/// <summary>
	/// Leans against the bike's turn, as a player keeps it level.
	/// </summary>
	private bool KeepLevel()
	{
		// DeltaAngle from 0 maps the 0 to 360 Euler angle into -180 to 180, so 350° reads as -10°.
		// Beyond ±10° the matching arrow is held, and inside that band both arrows are released.
		float angle = Mathf.DeltaAngle(0f, _bike.Rigidbody.rotation.eulerAngles.z);
		Hold(KeyCode.RightArrow, angle > 10f);
		Hold(KeyCode.LeftArrow, angle < -10f);
		// Always false, so it can be ORed before the real condition in RunUntil. It steers on
		// every frame but never ends the loop itself.
		return false;
	}

	private void Hold(KeyCode key, bool held)
	{
		if (held)
		{
			Input.Hold(key);
		}
		else
		{
			Input.Release(key);
		}
	}

	void System.IDisposable.Dispose()
	{
		GameEvents.StuntEvent -= OnStunt;
		// Calls the class's other Dispose, not this explicit interface one, after the stunt
		// handler is removed.
		Dispose();
	}

	[Fact]
	public void ABikeRidesForwardWhileItHasGasAndItsRideEndsWhenItRunsOut()
	{
		Ride(new Vector3(0f, 1.2f, 0f), Vector3.zero);
		PlayerLoop.Run(3f);
		Assert.True(_bike.Position.x > 20f && _bike.IsTouchingGround(), "at " + _bike.Position);
		Assert.True(_bike.BikeGas.GetGas01() < 1f);
		// The cast truncates, so a bike at x = 24.7 must have a maxDistance stat of 24.
		Assert.Equal((int)_bike.Position.x, RunStat(GameStats.BikeStats.Type.maxDistance));

		// KeepLevel runs first, so the bike is steered every frame until its gas is gone. It must
		// not crash in that time, and it must then crash within another 30 s.
		RunUntil(() => KeepLevel() || !_bike.HasGas(), 30f);
		Assert.False(_bike.IsCrashed());
		RunUntil(() => KeepLevel() || _bike.IsCrashed(), 30f);
	}

	[Fact]
	public void WithNoInputTheBikeRidesUpTheKickerLeavesItAndComesDownPastIt()
	{
		KickersEvery(60);
		Ride(new Vector3(0f, 1.2f, 0f), Vector3.zero);
		bool climbed = false;
		RunUntil(() =>
		{
			// `climbed` latches true once the bike is seen on the ground between 61 and 65 m, on
			// the kicker that starts after the 60 m gap. `|=` keeps it true after the bike leaves
			// that window.
			climbed |= _bike.Position.x > 61f && _bike.Position.x < 65f && _bike.IsTouchingGround();
			return _bike.Position.x > 66f;
		}, 10f);
		Assert.True(climbed);
		RunUntil(() => !_bike.IsTouchingGround(), 2f);
		Assert.False(_bike.IsCrashed(), "crashed at " + _bike.Position);
		RunUntil(() => _bike.IsTouchingGround() || _bike.IsCrashed(), 5f);
		// A kicker covers 1 to 11 m past its gap mark, here 61 to 71 m, so beyond 72 m means it
		// came down past the kicker.
		Assert.True(_bike.Position.x > 72f, "came down at " + _bike.Position);
	}

	[Fact]
	public void KickersStandWhereTheActionPropsTablesGapsPutThem()
	{
		// First ride: a 100000 m minimum keeps ramps off the first 500 m, so `hills` records the
		// bare ground heights for seed 7.
		PutBackendConfig("ActionProps", "ActionPropsID\tPrefabs\tFrequency\tMinDistance\tMaxDistance\nramps\t[\"ActionProps/Ramp\"]\t1\t100000\t100000\n");
		Ride(new Vector3(0f, 1.2f, 0f), Vector3.zero);
		List<float> hills = new List<float>();
		for (int x = 0; x <= 500; x++)
		{
			hills.Add(AutoSingleton<GroundManager>.Instance.GetGroundHeight(x));
		}

		// Every 120 m, from the row's 200 m on.
		KickersEvery(120);
		PutBackendConfig("ActionProps", "ActionPropsID\tPrefabs\tFrequency\tMinDistance\tMaxDistance\nramps\t[\"ActionProps/Ramp\"]\t1\t200\t100000\n");
		Ride(new Vector3(0f, 1.2f, 0f), Vector3.zero);
		for (int x = 0; x <= 500; x++)
		{
			// Expected kicker metres: 1 to 11 past each multiple of 120, and only beyond 200. For
			// example, 241 and 251 are on a kicker, 240 and 252 are not, and 121 is not because it
			// is before 200.
			bool kicker = x % 120 > 0 && x % 120 < 12 && x > 200;
			// A kicker shows as ground standing higher than the ramp-free height at the same x.
			// This holds only because both rides use seed 7.
			Assert.True(kicker == AutoSingleton<GroundManager>.Instance.GetGroundHeight(x) > hills[x], "at " + x);
		}
	}

	[Fact]
	public void AFullTurnInTheAirLandedOnTheWheelsIsAStuntThatGivesStars()
	{
		// Dropped from 35 m with 12 m/s forward speed, which gives air time for a full turn.
		Ride(new Vector3(5f, 35f, 0f), new Vector3(12f, 0f, 0f));
		float turned = 0f;
		float last = 0f;
		RunUntil(() =>
		{
			float angle = _bike.Rigidbody.rotation.eulerAngles.z;
			// Adds the signed change each frame, so `turned` keeps counting past 360 instead of
			// wrapping with the Euler angle.
			turned += Mathf.DeltaAngle(last, angle);
			last = angle;
			float spin = _bike.Rigidbody.angularVelocity.z;
			// Left is held until 320° have turned. Right is then held only while the bike still
			// spins positively, to stop the turn near a full circle before it lands.
			Hold(KeyCode.LeftArrow, turned < 320f);
			Hold(KeyCode.RightArrow, turned >= 320f && spin > 0.2f);
			return _bike.IsTouchingGround();
		}, 5f);
		Hold(KeyCode.RightArrow, false);
		PlayerLoop.Run(1f);

		Assert.False(_bike.IsCrashed());
		// The flip is raised first and the landing second. Either kind of landing passes.
		Assert.Equal(StuntID.backFlip, _stunts[0]);
		Assert.Contains(_stunts[1], new[] { StuntID.perfectLanding, StuntID.landing });
		Assert.True(RunStat(GameStats.BikeStats.Type.starsPickedUp) >= 2);
		Assert.Equal(1, RunStat(GameStats.BikeStats.Type.mostFlip));
		Assert.True(_bike.BikeBoost.IsBoosting());
	}

	[Fact]
	public void LeaningForwardTurnsFrontFlipsEachCountedAndAHardLandingOnTheWheelsIsNoCrash()
	{
		Ride(new Vector3(5f, 60f, 0f), new Vector3(10f, 0f, 0f));
		Input.Hold(KeyCode.RightArrow);
		// A 60 m drop with right held throughout must yield two stunts within 4 s, both front
		// flips.
		RunUntil(() => _stunts.Count >= 2, 4f);
		Assert.Equal(new[] { StuntID.frontFlip, StuntID.frontFlip }, _stunts);
		Assert.Equal(2, RunStat(GameStats.BikeStats.Type.mostFlip));

		// This second Ride clears `_stunts` and restarts the run stats, so the landing from 15 m
		// is the first stunt recorded.
		Ride(new Vector3(5f, 15f, 0f), new Vector3(10f, 0f, 0f));
		RunUntil(() => _bike.IsTouchingGround(), 3f);
		PlayerLoop.Run(1f);
		Assert.False(_bike.IsCrashed());
		Assert.Equal(StuntID.perfectLanding, _stunts[0]);
	}

	[Fact]
	public void LandingOnItsHeadCrashesItAndTheRiderComesToRest()
	{
		Ride(new Vector3(5f, 4f, 0f), new Vector3(6f, 0f, 0f), 180f);
		RunUntil(() => _bike.IsCrashed(), 3f);
		// After the crash the rider has no parent transform, so it is detached from the bike.
		Assert.Null(_bike.RiderController.transform.parent);

		RunUntil(() => _bike.RiderController.HasStoppedMoving(), 15f);
		// The rider must stay stopped: over one more second it may move less than 0.5 m.
		Vector3 rest = _bike.RiderController.Position;
		PlayerLoop.Run(1f);
		Assert.True((_bike.RiderController.Position - rest).magnitude < 0.5f);
	}

	[Fact]
	public void ARagdollThatComesDownOnTheTopOfAKickerComesToRest()
	{
		KickersEvery(115);
		Ride(new Vector3(440f, 30f, 0f), Vector3.zero, 0f, 9);
		PlayerLoop.Run(0.2f);
		_bike.Crash();
		// One frame lets the crash take effect before the rider's body is moved by hand.
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Transform rider = _bike.RiderController._butt;
		// 465.2 is 5.2 m past 4 × 115 = 460, inside the 1 to 11 m span where the gap puts a
		// kicker. The body starts 2 m above the ground height there, with no velocity.
		rider.position = new Vector3(465.2f, AutoSingleton<GroundManager>.Instance.GetGroundHeight(464.9f) + 2f, 0f);
		rider.GetComponent<Rigidbody>().velocity = Vector3.zero;
		RunUntil(() => _bike.RiderController.HasStoppedMoving(), 12f);
	}

	[Fact]
	public void SlamPushesTheBikeDownOnlyWhileItIsInTheAir()
	{
		Ride(new Vector3(5f, 1.2f, 0f), Vector3.zero);
		Input.Hold(KeyCode.Space);
		PlayerLoop.Run(0.5f);
		// On the ground, holding space must not start a slam.
		Assert.False(_bike.Slamming);

		// A reference fall from 30 m with no input gives the downward speed after 0.5 s. With
		// space held, the same fall must be at least 5 m/s faster downward: a reference of -4.9
		// requires less than -9.9.
		Ride(new Vector3(5f, 30f, 0f), Vector3.zero);
		PlayerLoop.Run(0.5f);
		float falling = _bike.Velocity.y;
		Ride(new Vector3(5f, 30f, 0f), Vector3.zero);
		Input.Hold(KeyCode.Space);
		PlayerLoop.Run(0.5f);
		Assert.True(_bike.Slamming);
		Assert.True(_bike.Velocity.y < falling - 5f, _bike.Velocity.y + " against " + falling);
	}

	[Fact]
	public void TheRecordedRideReplaysAsAGhostAlongTheSamePath()
	{
		Ride(new Vector3(0f, 1.2f, 0f), Vector3.zero);
		ReplayRecorder recorder = _bike.gameObject.AddComponent<ReplayRecorder>();
		recorder.StartRecording();
		List<Vector3> path = new List<Vector3>();
		for (int i = 0; i < 6; i++)
		{
			PlayerLoop.Run(0.5f);
			path.Add(_bike.Position);
		}
		recorder.StopRecording();
		Replay replay = recorder.GetReplay();
		// 3 s are recorded, and GetLength must fall between 29 and 32, about ten per second.
		Assert.InRange(replay.GetLength(), 29, 32);

		Dictionary<SkinSection, SkinConfig> skins = new Dictionary<SkinSection, SkinConfig>
		{
			{ SkinSection.head, Database.SkinsDB.GetSkinConfig("helmetClassic") },
			{ SkinSection.body, Database.SkinsDB.GetSkinConfig("skinJeans") }
		};
		ReplayPuppet ghost = ReplayPuppet.Create(_bike.Bike, replay, 2f, "Ghost", skins, true);
		ghost.Play();
		for (int i = 0; i < 5; i++)
		{
			PlayerLoop.Run(0.5f);
			// Only the first five points are checked, each within 1.5 m in x. After five steps the
			// ghost has played 2.5 s of the 3 s recorded.
			Assert.True(Mathf.Abs(ghost.transform.position.x - path[i].x) < 1.5f, ghost.transform.position + " against " + path[i]);
		}
		// With 0.5 s of recording left, the ghost must not be over yet, and it must finish within
		// one more second.
		Assert.False(ghost.IsOver);
		RunUntil(() => ghost.IsOver, 1f);
	}
}
