using System;
using System.Collections;
using System.Collections.Generic;
using P31RestKit;
using UnityEngine;

/// <summary>
/// The game's client of the backend's matches. A request is answered on a later frame, as over the
/// network, and the answer comes back through BackendEvents: the pages that ask show their loading
/// overlay after asking.
/// </summary>
public class BackendMatchupManager : AutoSingleton<BackendMatchupManager>
{
	private readonly List<MatchupPlayer> _usersInGame = new List<MatchupPlayer>();

	/// <summary>
	/// The opponents of the player's matches, as the last listing had them.
	/// </summary>
	public List<MatchupPlayer> UsersInGame
	{
		get { return _usersInGame; }
	}

	/// <summary>
	/// The match last received: the one the player is about to play, or rematch.
	/// </summary>
	public MultiplayerMatch CurrentMatchLoaded { get; private set; }

	/// <summary>
	/// A finished match is listed in the player's turn, as the next move, a rematch or a delete, is
	/// theirs, and among the over matches; without includeFinished it is left out.
	/// </summary>
	public void GetMatches(bool includeFinished)
	{
		Hashtable request = Request();
		request["IncludeFinished"] = includeFinished;
		Send(BackendServer.Instance.GetMatches, request, answer =>
		{
			ArrayList matches = JsonUtil.ExtractArrayList(answer, "Matches");
			if (matches == null)
			{
				Debug.LogWarning("BackendMatchupManager: " + JsonUtil.ExtractString(answer, "Error"));
				return;
			}
			List<MultiplayerMatch> playerTurn = new List<MultiplayerMatch>();
			List<MultiplayerMatch> opponentTurn = new List<MultiplayerMatch>();
			List<MultiplayerMatch> over = new List<MultiplayerMatch>();
			_usersInGame.Clear();
			foreach (Hashtable data in matches)
			{
				MultiplayerMatch match = MultiplayerMatch.FromJsonData(data);
				_usersInGame.Add(match.Matchup.Opponent);
				if (match.Matchup.State == MatchupState.OVER)
				{
					over.Add(match);
				}
				(match.Matchup.State == MatchupState.OVER || match.IsPlayableForPlayer() ? playerTurn : opponentTurn).Add(match);
			}
			BackendEvents.OnMatchesReceived(true.Equals(answer["LimitReached"]), true.Equals(answer["VersionCanCreateMatchup"]), playerTurn, opponentTurn, over);
		});
	}

	public void GetMatch(string url, Action onFailed)
	{
		Hashtable request = Request();
		request["Url"] = url;
		Send(BackendServer.Instance.GetMatch, request, answer => Receive(answer, onFailed));
	}

	public void CreateFriendMatch(User user, string bikeId, string paintJobId)
	{
		Hashtable request = BikeRequest(bikeId, paintJobId);
		request["FriendId"] = user._id;
		request["FriendName"] = user._displayName;
		Send(BackendServer.Instance.CreateMatch, request, answer =>
		{
			if (answer.ContainsKey("Url") && answer.ContainsKey("Error"))
			{
				BackendEvents.OnMatchAlreadyCreated((string)answer["Url"]);
				return;
			}
			Receive(answer, null);
		});
	}

	public void CreateRandomMatch(string bikeId, string paintJobId)
	{
		Send(BackendServer.Instance.CreateMatch, BikeRequest(bikeId, paintJobId), answer => Receive(answer, null));
	}

	/// <summary>
	/// Joins another player's random match. With none to join, MatchJoinFailedEvent lets the page
	/// create one.
	/// </summary>
	public void JoinRandomMatch()
	{
		Send(BackendServer.Instance.JoinRandomMatch, Request(), answer =>
		{
			if (answer.ContainsKey("Url") && answer.ContainsKey("Error"))
			{
				BackendEvents.OnRandomMatchAlreadyCreated((string)answer["Url"]);
			}
			else if (answer.ContainsKey("Error"))
			{
				BackendEvents.OnMatchJoinFailed();
			}
			else
			{
				Receive(answer, null);
			}
		});
	}

	/// <summary>
	/// The next round of CurrentMatchLoaded, which is over.
	/// </summary>
	public void Rematch(string bikeId, string paintJobId)
	{
		Hashtable request = BikeRequest(bikeId, paintJobId);
		request["Url"] = CurrentMatchLoaded.Url;
		Send(BackendServer.Instance.Rematch, request, answer => Receive(answer, null));
	}

	public void DeleteMatch(MultiplayerMatch match)
	{
		Hashtable request = Request();
		request["Url"] = match.Url;
		Send(BackendServer.Instance.DeleteMatch, request, answer => LogError(answer));
	}

	public void GetMatchupTurnReplayData(string url, MultiplayerMatch match, bool isPlayer = false)
	{
		Hashtable request = Request();
		request["Url"] = url;
		Send(BackendServer.Instance.GetReplay, request, answer =>
		{
			string replay = JsonUtil.ExtractString(answer, "Replay");
			if (replay == null)
			{
				BackendEvents.OnReplayDataFailed(match, isPlayer);
			}
			else
			{
				BackendEvents.OnReplayDataReceived(new HttpResponse(replay), match, isPlayer);
			}
		});
	}

	/// <summary>
	/// Sends the player's turn of CurrentMatchLoaded, which replaces the one sent before until
	/// FinalizeTurn makes it count. A replay is sent in its text form.
	/// </summary>
	public void SetTurn(int score, int xp, int stars, int retries, int bikeDistance, Replay replay)
	{
		Dictionary<SkinSection, SkinConfig> skins = AutoSingleton<SkinsManager>.Instance.GetCurrentSkins();
		Hashtable request = Request();
		request["Url"] = CurrentMatchLoaded.Url;
		request["Score"] = score;
		request["Xp"] = xp;
		request["Stars"] = stars;
		request["Retries"] = retries;
		request["CrashDistance"] = bikeDistance;
		request["HeadSkin"] = skins[SkinSection.head].SkinID;
		request["BodySkin"] = skins[SkinSection.body].SkinID;
		request["Replay"] = replay != null ? replay.ToJsonData().toJson() : null;
		Send(BackendServer.Instance.SetTurn, request, answer =>
		{
			if (LogError(answer))
			{
				BackendEvents.OnTurnSetFailed();
			}
			else
			{
				BackendEvents.OnTurnSetSuccess();
			}
		});
	}

	public void FinalizeTurn()
	{
		Hashtable request = Request();
		request["Url"] = CurrentMatchLoaded.Url;
		Send(BackendServer.Instance.FinalizeTurn, request, answer =>
		{
			if (!LogError(answer))
			{
				BackendEvents.OnTurnFinalized();
			}
		});
	}

	/// <summary>
	/// CurrentMatchLoaded again, as the player goes on from the result of its last round, which
	/// they have now seen.
	/// </summary>
	public void RefreshCurrentMatch()
	{
		Hashtable request = Request();
		request["Url"] = CurrentMatchLoaded.Url;
		request["ResultSeen"] = true;
		Send(BackendServer.Instance.GetMatch, request, answer => Receive(answer, null));
	}

	/// <summary>
	/// The price of a retry after retryCount of them: MULTIPLAYER_RETRY_BASE_PRICE, times
	/// MULTIPLAYER_RETRY_POW for each retry before.
	/// </summary>
	public Price GetRetryPrice(int retryCount)
	{
		Price basePrice = Price.FromJsonData(Database.KeyValuesDB.Get<string>(MULTIPLAYER.RETRY_BASE_PRICE, "{\"LootItemID\":\"buck\",\"Amount\":10}").hashtableFromJson());
		float pow = Database.KeyValuesDB.Get(MULTIPLAYER.RETRY_POW, 2f);
		return new Price(basePrice.LootItem, Mathf.RoundToInt(basePrice.Amount * Mathf.Pow(pow, retryCount)));
	}

	private void Receive(Hashtable answer, Action onFailed)
	{
		if (LogError(answer))
		{
			if (onFailed != null)
			{
				onFailed();
			}
			return;
		}
		CurrentMatchLoaded = MultiplayerMatch.FromJsonData(answer);
		BackendEvents.OnMatchReceived(CurrentMatchLoaded);
	}

	private static bool LogError(Hashtable answer)
	{
		string error = JsonUtil.ExtractString(answer, "Error");
		if (error != null)
		{
			Debug.LogWarning("BackendMatchupManager: " + error);
		}
		return error != null;
	}

	/// <summary>
	/// The player's cloud request, with the game's version and the player's name.
	/// </summary>
	private static Hashtable Request()
	{
		Hashtable request = AutoSingleton<BackendManager>.Instance.PlayerRequest();
		request["Version"] = GameVersion.VERSION;
		request["Name"] = AutoSingleton<GameFacebookManager>.Instance.PlayerAlias((string)request["FacebookId"]);
		return request;
	}

	private static Hashtable BikeRequest(string bikeId, string paintJobId)
	{
		Hashtable request = Request();
		request["BikeId"] = bikeId;
		request["PaintJobId"] = paintJobId;
		return request;
	}

	private void Send(Func<string, string> endpoint, Hashtable request, Action<Hashtable> onAnswer)
	{
		StartCoroutine(Answer(endpoint, request.toJson(), onAnswer));
	}

	private IEnumerator Answer(Func<string, string> endpoint, string request, Action<Hashtable> onAnswer)
	{
		yield return null;
		onAnswer(endpoint(request).hashtableFromJson());
	}
}
