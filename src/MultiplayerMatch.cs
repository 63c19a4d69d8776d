using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A match of the lobby against a friend or a random opponent.
/// </summary>
public class MultiplayerMatch : Match
{
	public string Url { get; private set; }
	public Matchup Matchup { get; private set; }
	public User PlayerInfo { get; private set; }
	public User OpponentInfo { get; private set; }

	/// <summary>
	/// The world's seed: both players ride the same world.
	/// </summary>
	public int Seed { get; private set; }

	/// <summary>
	/// The paid retries of this turn so far, and whether the run now loading is one.
	/// </summary>
	public int RetryCount { get; set; }
	public bool Retry { get; set; }

	/// <summary>
	/// A finished match is played again as a rematch; PlayerInfo is the player, signed in or not;
	/// OpponentInfo is null while a random match waits for its opponent.
	/// </summary>
	public static MultiplayerMatch FromJsonData(Hashtable data)
	{
		MultiplayerMatch match = new MultiplayerMatch();
		match.Url = JsonUtil.ExtractString(data, "Url");
		match.Seed = JsonUtil.ExtractInt(data, "Seed");
		match.Matchup = Matchup.FromJsonData(data);
		if (match.Matchup.State == MatchupState.OVER)
		{
			match.GameMode = GameMode.multiplayerRematch;
		}
		else
		{
			match.GameMode = true.Equals(data["Random"]) ? GameMode.multiplayerRandom : GameMode.multiplayerFriend;
		}
		match.PlayerInfo = ToUser(match.Matchup.Player) ?? new User(string.Empty, string.Empty, string.Empty, true);
		match.OpponentInfo = ToUser(match.Matchup.Opponent);
		return match;
	}

	/// <summary>
	/// The bike the player chose for this match, with its paint job. A match they joined or were
	/// invited to is ridden on the last bike they chose.
	/// </summary>
	public override Bike Bike
	{
		get
		{
			if (Matchup.Player.BikeId == null)
			{
				BikesManager bikes = AutoSingleton<BikesManager>.Instance;
				string bikeId = Preference.GetString("lastSelectedBike", bikes.GetUnlockedBikes()[0].BikeConfig.BikeID);
				return bikes.GetAllBikes().Find(b => b.BikeConfig.BikeID == bikeId);
			}
			return new Bike(Database.BikesDB.GetBikeConfig(Matchup.Player.BikeId), Database.PaintJobsDB.GetPaintJobConfig(Matchup.Player.PaintJobId));
		}
	}

	/// <summary>
	/// The player has a turn to play, or the result of the last round to see first.
	/// </summary>
	public bool IsPlayableForPlayer()
	{
		return Matchup.State == MatchupState.PENDING && (!Matchup.Player.Turn.Played || PlayerNeedsToSeeResultsScreen());
	}

	public bool PlayerNeedsToSeeResultsScreen()
	{
		return Matchup.IsPreviousResult && !Matchup.IsPreviousResultSeen;
	}

	public bool IsPlayerTurnFinalized()
	{
		return Matchup.Player.Turn.Played;
	}

	/// <summary>
	/// The retries paid for in this turn, as the turn last sent has them.
	/// </summary>
	public int GetPlayerRetryCount()
	{
		return Matchup.Player.Turn.RetryCount;
	}

	public Price GetRetryPrice()
	{
		return AutoSingleton<BackendMatchupManager>.Instance.GetRetryPrice(Mathf.Max(RetryCount, GetPlayerRetryCount()));
	}

	public int GetOpponentScore()
	{
		return Matchup.Opponent.Turn.Score;
	}

	public int GetPlayerXp()
	{
		return Matchup.Player.Turn.Xp;
	}

	public int GetPlayerStars()
	{
		return Matchup.Player.Turn.Stars;
	}

	public int GetPlayerCrashDistance()
	{
		return Matchup.Player.Turn.CrashDistance;
	}

	public int GetOpponentCrashDistance()
	{
		return Matchup.Opponent.Turn.CrashDistance;
	}

	public Replay GetPlayerReplay()
	{
		return Replay.FromJsonData(Matchup.Player.Turn.ReplayData.hashtableFromJson());
	}

	public Replay GetOpponentReplay()
	{
		return Replay.FromJsonData(Matchup.Opponent.Turn.ReplayData.hashtableFromJson());
	}

	/// <summary>
	/// The skins the opponent rode the turn in, by the ghost rider's places.
	/// </summary>
	public Dictionary<SkinSection, string> GetOpponentSkinsID()
	{
		Dictionary<SkinSection, string> skins = new Dictionary<SkinSection, string>();
		skins[SkinSection.head] = Matchup.Opponent.Turn.HeadSkinId;
		skins[SkinSection.body] = Matchup.Opponent.Turn.BodySkinId;
		return skins;
	}

	private static User ToUser(MatchupPlayer player)
	{
		if (string.IsNullOrEmpty(player.FacebookId) && string.IsNullOrEmpty(player.Name))
		{
			return null;
		}
		return new User(player.FacebookId ?? string.Empty, player.Name, player.Name, true);
	}
}
