/*
 * Keeps integer statistics per bike ID, and Add merges one GameStats into another. Record methods
 * update the value for a bike, either by adding to a count or by keeping the larger of the old and
 * new values. They then raise an event carrying the new value or the recorded amount. BikeStats
 * stores the values and knows how each type merges; GameStats keys them by bike and serializes
 * everything as a hashtable of bike IDs to hashtables of type names.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Statistics per bike: those of the current run as the riding code records them, raising an
/// event for the missions that listen; or the overall ones, which each run is added into.
/// </summary>
public class GameStats
{
	public class BikeStats
	{
		public enum Type
		{
			maxDistance,
			starsPickedUp,
			totalStars,
			bucksPickedUp,
			starsPickedUpSingleJump,
			numberOfStunts,
			mostStunt,
			consecutiveLanding,
			afterCrashMaxDistance,
			longestRaceInTime,
			mostRagdollFlip,
			maxAltitude,
			maxJumpLength,
			mostFlip,
			maxWheelie,
			maxUpsideDownDistance,
			overdrives,
			powerupsPickedUp,
			ragdollBoosts,
			best1kTime,
			best2kTime,
			best5kTime,
			gasCansPickedUp
		}

		/// <summary>
		/// These add up from run to run; the times keep the fastest; every other type keeps its
		/// best.
		/// </summary>
		public static readonly Type[] Summed = { Type.starsPickedUp, Type.totalStars, Type.bucksPickedUp, Type.numberOfStunts, Type.overdrives, Type.powerupsPickedUp, Type.ragdollBoosts, Type.gasCansPickedUp };
		public static readonly Type[] Times = { Type.best1kTime, Type.best2kTime, Type.best5kTime };

		/// <summary>
		/// Types never set are absent, and Get returns 0 for them, which every merge rule treats as
		/// having no value yet.
		/// </summary>
		private Dictionary<Type, int> _values = new Dictionary<Type, int>();

		public int Get(Type type)
		{
			int value;
			_values.TryGetValue(type, out value);
			return value;
		}

		public void Set(Type type, int value)
		{
			_values[type] = value;
		}

		/// <summary>
		/// Only types present in the run are touched. Summed types add up; times keep the smaller
		/// value unless none is kept yet, since 0 means unset; every other type keeps the larger.
		/// For best1kTime: kept 0 and run 523 gives Max 523, then a run of 498 gives Min 498.
		/// </summary>
		public void Add(BikeStats run)
		{
			foreach (KeyValuePair<Type, int> value in run._values)
			{
				int kept = Get(value.Key);
				if (Array.IndexOf(Summed, value.Key) >= 0)
				{
					Set(value.Key, kept + value.Value);
				}
				else
				{
					Set(value.Key, Array.IndexOf(Times, value.Key) >= 0 && kept > 0 ? Math.Min(kept, value.Value) : Math.Max(kept, value.Value));
				}
			}
		}

		/// <summary>
		/// Keys are the enum names, which is the form FromJsonData parses back.
		/// </summary>
		public Hashtable ToJsonData()
		{
			Hashtable result = new Hashtable();
			foreach (KeyValuePair<Type, int> value in _values)
			{
				result[value.Key.ToString()] = value.Value;
			}
			return result;
		}

		public static BikeStats FromJsonData(Hashtable data)
		{
			BikeStats stats = new BikeStats();
			foreach (DictionaryEntry entry in data)
			{
				// Names that give the (Type)(-1) default are skipped. Convert.ToInt32 accepts
				// whichever boxed number type the parser produced.
				Type type = EnumUtil.Parse<Type>((string)entry.Key, (Type)(-1));
				if (type != (Type)(-1))
				{
					stats.Set(type, Convert.ToInt32(entry.Value));
				}
			}
			return stats;
		}
	}

	public event Action<float> OnCurrentRunDistanceRecorded;
	public event Action<int> OnStarsPickedup;
	public event Action<int> OnStarsPickedupSingleJump;
	public event Action<float> OnJumpLengthRecorded;
	public event Action<float> OnAltitudeRecorded;
	public event Action<int> OnMostFlipRecorded;
	public event Action<float> OnAfterCrashDistanceRecorded;
	public event Action<float> OnWheelieRecorded;
	public event Action<int> OnConsecutiveLandingRecorded;
	public event Action<float> OnUpsideDownDistanceRecorded;
	public event Action<int> OnOverdriveRecorded;
	public event Action<int> OnPowerupPickedUp;
	public event Action<int> OnMostRagdollFlipRecorded;
	public event Action<int> OnRagdollBoostRecorded;

	private Dictionary<string, BikeStats> _bikes = new Dictionary<string, BikeStats>();

	public int GetValue(Bike bike, BikeStats.Type type)
	{
		return GetBikeStats(bike.BikeConfig.BikeID).Get(type);
	}

	/// <summary>
	/// The highest value of the type over every bike.
	/// </summary>
	public int GetMax(BikeStats.Type type)
	{
		// Starting at 0 means an empty set of bikes yields 0 and no negative value is ever
		// returned.
		int max = 0;
		foreach (BikeStats stats in _bikes.Values)
		{
			max = Math.Max(max, stats.Get(type));
		}
		return max;
	}

	/// <summary>
	/// Over every bike, as runs add into one bike's: the sum of a type that adds up, the fastest
	/// time set, the best of any other.
	/// </summary>
	public int GetOverall(BikeStats.Type type)
	{
		// Uses the same rules as Add: bikes with best1kTime 530 and 498 give 498, while
		// starsPickedUp of 10 and 5 gives 15.
		BikeStats overall = new BikeStats();
		foreach (BikeStats stats in _bikes.Values)
		{
			overall.Add(stats);
		}
		return overall.Get(type);
	}

	public void Add(GameStats run)
	{
		foreach (KeyValuePair<string, BikeStats> bike in run._bikes)
		{
			// Bikes not yet known are created empty, so merging a run on a new bike takes over its
			// values.
			GetBikeStats(bike.Key).Add(bike.Value);
		}
	}

	/// <summary>
	/// The distance the bike has reached so far in this run.
	/// </summary>
	public void RecordDistance(Bike bike, float distance)
	{
		// The stored value is truncated to an int, so 123.9 becomes 123, while listeners receive
		// the unrounded float.
		Best(bike, BikeStats.Type.maxDistance, (int)distance);
		Raise(OnCurrentRunDistanceRecorded, distance);
	}

	public void RecordStarsPickedUp(Bike bike, int stars)
	{
		Count(bike, BikeStats.Type.starsPickedUp, stars);
		Count(bike, BikeStats.Type.totalStars, stars);
		Raise(OnStarsPickedup, stars);
	}

	public void RecordStarsMadeByBikeSingleJump(Bike bike, int stars)
	{
		Best(bike, BikeStats.Type.starsPickedUpSingleJump, stars);
		Raise(OnStarsPickedupSingleJump, stars);
	}

	/// <summary>
	/// The stunts of one landing: they add to the run's count.
	/// </summary>
	public void RecordNumberOfStunts(Bike bike, int stunts)
	{
		Count(bike, BikeStats.Type.numberOfStunts, stunts);
	}

	public void RecordMostStunt(Bike bike, int stunts)
	{
		Best(bike, BikeStats.Type.mostStunt, stunts);
	}

	public void RecordConsecutiveLanding(Bike bike, int landings, Stunt landing)
	{
		Best(bike, BikeStats.Type.consecutiveLanding, landings);
		Raise(OnConsecutiveLandingRecorded, landings);
	}

	public void RecordAfterCrashMaxDistance(Bike bike, float distance)
	{
		Best(bike, BikeStats.Type.afterCrashMaxDistance, (int)distance);
		Raise(OnAfterCrashDistanceRecorded, distance);
	}

	public void RecordLongestRaceInTime(Bike bike, float seconds)
	{
		Best(bike, BikeStats.Type.longestRaceInTime, (int)seconds);
	}

	public void RecordMostRagdollFlip(Bike bike, int flips)
	{
		Best(bike, BikeStats.Type.mostRagdollFlip, flips);
		Raise(OnMostRagdollFlipRecorded, flips);
	}

	public void RecordAltitude(Bike bike, float altitude)
	{
		Best(bike, BikeStats.Type.maxAltitude, (int)altitude);
		Raise(OnAltitudeRecorded, altitude);
	}

	public void RecordJumpLength(Bike bike, float length)
	{
		Best(bike, BikeStats.Type.maxJumpLength, (int)length);
		Raise(OnJumpLengthRecorded, length);
	}

	public void RecordMostFlip(Bike bike, int flips)
	{
		Best(bike, BikeStats.Type.mostFlip, flips);
		Raise(OnMostFlipRecorded, flips);
	}

	public void RecordWheelie(Bike bike, float distance)
	{
		Best(bike, BikeStats.Type.maxWheelie, (int)distance);
		Raise(OnWheelieRecorded, distance);
	}

	public void RecordUpsideDownDistance(Bike bike, float distance)
	{
		Best(bike, BikeStats.Type.maxUpsideDownDistance, (int)distance);
		Raise(OnUpsideDownDistanceRecorded, distance);
	}

	public void RecordOverdrive(Bike bike)
	{
		// Count returns the new total, so the event carries the overdrive count so far, not the
		// increment.
		Raise(OnOverdriveRecorded, Count(bike, BikeStats.Type.overdrives, 1));
	}

	public void RecordPowerupPickedUp(Bike bike)
	{
		Raise(OnPowerupPickedUp, Count(bike, BikeStats.Type.powerupsPickedUp, 1));
	}

	public void RecordGasCanPickedUp(Bike bike)
	{
		Count(bike, BikeStats.Type.gasCansPickedUp, 1);
	}

	/// <summary>
	/// The seconds the run took to reach 1 km, in tenths; a run reaches it once.
	/// </summary>
	public void Record1kTime(Bike bike, float seconds)
	{
		// Set overwrites instead of keeping the best, so within one GameStats the last call wins;
		// 52.34 seconds is stored as 523. Add keeps the fastest when merging.
		GetBikeStats(bike.BikeConfig.BikeID).Set(BikeStats.Type.best1kTime, (int)Math.Round(seconds * 10f));
	}

	public void Record2kTime(Bike bike, float seconds)
	{
		GetBikeStats(bike.BikeConfig.BikeID).Set(BikeStats.Type.best2kTime, (int)Math.Round(seconds * 10f));
	}

	public void Record5kTime(Bike bike, float seconds)
	{
		GetBikeStats(bike.BikeConfig.BikeID).Set(BikeStats.Type.best5kTime, (int)Math.Round(seconds * 10f));
	}

	public Hashtable ToJsonData()
	{
		Hashtable result = new Hashtable();
		foreach (KeyValuePair<string, BikeStats> bike in _bikes)
		{
			result[bike.Key] = bike.Value.ToJsonData();
		}
		return result;
	}

	public static GameStats FromJsonData(Hashtable data)
	{
		GameStats stats = new GameStats();
		foreach (DictionaryEntry bike in data)
		{
			// A bike value that is not a hashtable loads as an empty BikeStats.
			stats._bikes[(string)bike.Key] = BikeStats.FromJsonData(bike.Value as Hashtable ?? new Hashtable());
		}
		return stats;
	}

	private BikeStats GetBikeStats(string bikeID)
	{
		if (!_bikes.ContainsKey(bikeID))
		{
			// Entries are created on first use, so even GetValue on a bike with no stats adds an
			// empty entry, which ToJsonData then writes out.
			_bikes[bikeID] = new BikeStats();
		}
		return _bikes[bikeID];
	}

	private int Count(Bike bike, BikeStats.Type type, int amount)
	{
		BikeStats stats = GetBikeStats(bike.BikeConfig.BikeID);
		stats.Set(type, stats.Get(type) + amount);
		return stats.Get(type);
	}

	private void Best(Bike bike, BikeStats.Type type, int value)
	{
		BikeStats stats = GetBikeStats(bike.BikeConfig.BikeID);
		// An unset value compares as 0, so a negative value, such as a negative altitude, is never
		// stored.
		stats.Set(type, Math.Max(stats.Get(type), value));
	}

	/// <summary>
	/// A null handler means no listeners, so the call is skipped.
	/// </summary>
	private static void Raise<T>(Action<T> handler, T value)
	{
		if (handler != null)
		{
			handler(value);
		}
	}
}
