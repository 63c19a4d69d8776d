/*
 * Static hub for game-wide notifications: gameplay, store and menu code call an On method, which
 * forwards its arguments to every subscriber of the matching event, synchronously and in
 * subscription order. Publishers and listeners never reference each other, so a new listener only
 * needs to subscribe here. Each On method checks for subscribers first, so raising an event that
 * nobody listens to does nothing.
 */
using System;

public static class GameEvents
{
	public static event Action FriendsInvitedEvent;
	/// <summary>
	/// Carries the changed Inventory itself, so listeners read the new amount from it.
	/// </summary>
	public static event Action<Inventory> InventoryChangedEvent;
	public static event Action<bool> MatchupPushReceivedEvent;
	public static event Action<BikeConfig> BikePurchasedEvent;
	public static event Action<PaintJobConfig> PaintJobPurchasedEvent;
	public static event Action CrashEvent;
	public static event Action<Stunt> StuntEvent;
	/// <summary>
	/// The previous state comes first, then the new one.
	/// </summary>
	public static event Action<BikeBoost.BoostState, BikeBoost.BoostState> BoostStateChangedEvent;
	public static event Action<bool> SlammingStateChangedEvent;
	public static event Action MineItemCollidedEvent;
	public static event Action<bool> ForceItemCollidedEvent;
	public static event Action GameSetupStartedEvent;
	public static event Action GameSetupEndedEvent;
	/// <summary>
	/// The six ints have no names in the delegate, so subscribers depend on the order OnGameEnded
	/// passes them: distance, stars, stars in a single jump, ragdoll distance, level, total stars,
	/// then the bike ID.
	/// </summary>
	public static event Action<int, int, int, int, int, int, string> GameEndedEvent;
	public static event Action GameRecordStartEvent;
	/// <summary>
	/// Carries the bike and its distance exactly as they were passed to OnGameRecordEnd.
	/// </summary>
	public static event Action<Bike, int> GameRecordEndEvent;
	public static event Action<LicenseID> LicenseUnlockedEvent;
	public static event Action<Mission> MissionCompletedEvent;
	public static event Action<int, Price> RetryPurchasedEvent;

	public static void OnInventoryChanged(Inventory inventory)
	{
		if (InventoryChangedEvent != null)
		{
			InventoryChangedEvent(inventory);
		}
	}

	public static void OnFriendsInvited()
	{
		if (FriendsInvitedEvent != null)
		{
			FriendsInvitedEvent();
		}
	}

	public static void OnBikePurchased(BikeConfig bike)
	{
		if (BikePurchasedEvent != null)
		{
			BikePurchasedEvent(bike);
		}
	}

	public static void OnPaintJobPurchased(PaintJobConfig paintJob)
	{
		if (PaintJobPurchasedEvent != null)
		{
			PaintJobPurchasedEvent(paintJob);
		}
	}

	public static void OnCrash()
	{
		if (CrashEvent != null)
		{
			CrashEvent();
		}
	}

	/// <summary>
	/// Listeners receive the same Stunt instance the caller passed, once per call.
	/// </summary>
	public static void OnStunt(Stunt stunt)
	{
		if (StuntEvent != null)
		{
			StuntEvent(stunt);
		}
	}

	public static void OnBoostStateChanged(BikeBoost.BoostState previous, BikeBoost.BoostState current)
	{
		if (BoostStateChangedEvent != null)
		{
			BoostStateChangedEvent(previous, current);
		}
	}

	public static void OnSlammingStateChanged(bool slamming)
	{
		if (SlammingStateChangedEvent != null)
		{
			SlammingStateChangedEvent(slamming);
		}
	}


	public static void OnGameSetupStarted()
	{
		if (GameSetupStartedEvent != null)
		{
			GameSetupStartedEvent();
		}
	}

	public static void OnGameSetupEnded()
	{
		if (GameSetupEndedEvent != null)
		{
			GameSetupEndedEvent();
		}
	}

	public static void OnGameEnded(int distance, int stars, int starsSingleJump, int ragdollDistance, int level, int totalStars, string bikeID)
	{
		if (GameEndedEvent != null)
		{
			GameEndedEvent(distance, stars, starsSingleJump, ragdollDistance, level, totalStars, bikeID);
		}
	}

	public static void OnGameRecordStart()
	{
		if (GameRecordStartEvent != null)
		{
			GameRecordStartEvent();
		}
	}

	public static void OnGameRecordEnd(Bike bike, int distance)
	{
		if (GameRecordEndEvent != null)
		{
			GameRecordEndEvent(bike, distance);
		}
	}

	public static void OnLicenseUnlocked(LicenseID license)
	{
		if (LicenseUnlockedEvent != null)
		{
			LicenseUnlockedEvent(license);
		}
	}

	public static void OnMissionCompleted(Mission mission)
	{
		if (MissionCompletedEvent != null)
		{
			MissionCompletedEvent(mission);
		}
	}

	/// <summary>
	/// The player paid for a multiplayer turn's retry, its number-th.
	/// </summary>
	public static void OnRetryPurchased(int number, Price price)
	{
		if (RetryPurchasedEvent != null)
		{
			RetryPurchasedEvent(number, price);
		}
	}
}
