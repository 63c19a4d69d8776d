/*
 * Static hub through which backend responses reach the menus and the game. Backend code calls an
 * On method, which raises the matching event on every subscriber, synchronously and on the calling
 * thread. Each On method checks for subscribers first, so raising an event with none attached does
 * nothing instead of throwing a NullReferenceException.
 */
using System;
using System.Collections.Generic;
using P31RestKit;

public static class BackendEvents
{
	/// <summary>
	/// Arguments in order: whether a limit was reached, whether this version can create a matchup,
	/// then the matches split into the player's turn, the opponent's turn and those that are over.
	/// </summary>
	public static event Action<bool, bool, List<MultiplayerMatch>, List<MultiplayerMatch>, List<MultiplayerMatch>> MatchesReceivedEvent;
	public static event Action<MultiplayerMatch> MatchReceivedEvent;
	public static event Action<string> MatchAlreadyCreatedEvent;
	public static event Action<string> RandomMatchAlreadyCreatedEvent;
	public static event Action MatchJoinFailedEvent;
	/// <summary>
	/// Carries the raw P31RestKit HttpResponse and the match it belongs to. The flag is passed
	/// through unchanged from the caller, as it is in ReplayDataFailedEvent.
	/// </summary>
	public static event Action<HttpResponse, MultiplayerMatch, bool> ReplayDataReceivedEvent;
	public static event Action<MultiplayerMatch, bool> ReplayDataFailedEvent;
	public static event Action TurnSetSuccessEvent;
	public static event Action TurnSetFailedEvent;
	public static event Action TurnFinalizedEvent;

	public static void OnMatchesReceived(bool limitReached, bool versionCanCreateMatchup, List<MultiplayerMatch> playerTurn, List<MultiplayerMatch> opponentTurn, List<MultiplayerMatch> over)
	{
		if (MatchesReceivedEvent != null)
		{
			MatchesReceivedEvent(limitReached, versionCanCreateMatchup, playerTurn, opponentTurn, over);
		}
	}

	public static void OnMatchReceived(MultiplayerMatch match)
	{
		if (MatchReceivedEvent != null)
		{
			MatchReceivedEvent(match);
		}
	}

	/// <summary>
	/// The player already has a match with this friend: url.
	/// </summary>
	public static void OnMatchAlreadyCreated(string url)
	{
		if (MatchAlreadyCreatedEvent != null)
		{
			MatchAlreadyCreatedEvent(url);
		}
	}

	/// <summary>
	/// The player's own random match still waits for an opponent: url.
	/// </summary>
	public static void OnRandomMatchAlreadyCreated(string url)
	{
		if (RandomMatchAlreadyCreatedEvent != null)
		{
			RandomMatchAlreadyCreatedEvent(url);
		}
	}

	public static void OnMatchJoinFailed()
	{
		if (MatchJoinFailedEvent != null)
		{
			MatchJoinFailedEvent();
		}
	}

	public static void OnReplayDataReceived(HttpResponse response, MultiplayerMatch match, bool isPlayer)
	{
		if (ReplayDataReceivedEvent != null)
		{
			ReplayDataReceivedEvent(response, match, isPlayer);
		}
	}

	public static void OnReplayDataFailed(MultiplayerMatch match, bool isPlayer)
	{
		if (ReplayDataFailedEvent != null)
		{
			ReplayDataFailedEvent(match, isPlayer);
		}
	}

	public static void OnTurnSetSuccess()
	{
		if (TurnSetSuccessEvent != null)
		{
			TurnSetSuccessEvent();
		}
	}

	public static void OnTurnSetFailed()
	{
		if (TurnSetFailedEvent != null)
		{
			TurnSetFailedEvent();
		}
	}

	public static void OnTurnFinalized()
	{
		if (TurnFinalizedEvent != null)
		{
			TurnFinalizedEvent();
		}
	}
}
