/*
 * Plays multiplayer matches through the lobby menu and a local backend server that holds both
 * players' profiles and turns. Start signs in with two friends who have the game and subscribes to
 * the matches event, whose last lists are kept in fields for the assertions; the explicit Dispose
 * unhooks it. Matches are created through the matchup manager, turns are sent with SetTurn then
 * FinalizeTurn as a run would, and frames are stepped so replies and menu changes take effect
 * before the screen is printed and searched. Ann's own requests act as the opponent's device.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LobbyTests : GameTest, IDisposable
{
	private static readonly User Ann = new User("1", "Ann", "Ann", true);

	/// <summary>
	/// These hold the arguments of the latest matches event, so they stay null until GetMatches has
	/// answered at least once.
	/// </summary>
	private bool _limitReached;
	private List<MultiplayerMatch> _mine;
	private List<MultiplayerMatch> _theirs;
	private List<MultiplayerMatch> _over;

	private static BackendMatchupManager Matchups
	{
		get { return AutoSingleton<BackendMatchupManager>.Instance; }
	}

	private static MetroMenuStack Stack
	{
		get { return AutoSingleton<MetroMenuStack>.Instance; }
	}

	/// <summary>
	/// A start signed in to Facebook, with Ann and Bob as friends who have the game.
	/// </summary>
	private void Start()
	{
		File.WriteAllLines(FacebookClient.FriendsFile, new[] { "1\tAnn\t1", "2\tBob\t1" });
		Boot();
		AutoSingleton<GameFacebookManager>.Instance.Login(() => { });
		// Start must come before any GetMatches whose reply a test reads, since the handler is
		// only attached here.
		BackendEvents.MatchesReceivedEvent += OnMatchesReceived;
	}

	private void OnMatchesReceived(bool limitReached, bool versionCanCreateMatchup, List<MultiplayerMatch> playerTurn, List<MultiplayerMatch> opponentTurn, List<MultiplayerMatch> over)
	{
		_limitReached = limitReached;
		_mine = playerTurn;
		_theirs = opponentTurn;
		_over = over;
	}

	void IDisposable.Dispose()
	{
		// The handler is removed first so a later test's events cannot reach this instance, then
		// the class's other Dispose runs.
		BackendEvents.MatchesReceivedEvent -= OnMatchesReceived;
		Dispose();
	}

	/// <summary>
	/// Opens the lobby as the main menu does and closes its first-time tutorial.
	/// </summary>
	private static void OpenLobby()
	{
		Stack.Push(MetroMenuPage.Create<MetroMenuLobby>().Setup(), MetroAnimation.fade);
		// The frames let the pushed lobby appear before its tutorial's OK is clicked; a missing OK
		// fails the test with the screen printed.
		Frames();
		Click("OK");
	}

	private static void Frames()
	{
		// Every click and match call in these tests is followed by these frames before anything is
		// asserted.
		for (int i = 0; i < 3; i++)
		{
			PlayerLoop.Frame(PlayerLoop.FrameTime);
		}
	}

	private static void Click(string text)
	{
		Assert.True(MenuScreen.Click(text), text + " not on screen:\n" + MenuScreen.Print());
		Frames();
	}

	/// <summary>
	/// The friend's device: Ann's own profile on the backend.
	/// </summary>
	private static Hashtable AnnRequest()
	{
		// The server registers a profile for Facebook id "1" and answers in JSON, which becomes a
		// request table that then gets the current game version and Ann's name.
		Hashtable request = BackendServer.Instance.RegisterProfile("{\"FacebookId\":\"1\"}").hashtableFromJson();
		request["Version"] = GameVersion.VERSION;
		request["Name"] = "Ann";
		return request;
	}

	private static Hashtable MyRequest()
	{
		return AutoSingleton<BackendManager>.Instance.PlayerRequest();
	}

	/// <summary>
	/// A turn sent and finalized, as the run and its end screen's Send do.
	/// </summary>
	private static string PlayTurn(Hashtable request, string url, int score, string replay)
	{
		// A turn needs both calls in this order; only the FinalizeTurn reply is returned, and a
		// round that was already played gives an "Error" entry in it.
		request["Url"] = url;
		request["Score"] = score;
		request["Replay"] = replay;
		BackendServer.Instance.SetTurn(request.toJson());
		return BackendServer.Instance.FinalizeTurn(request.toJson());
	}

	private static MultiplayerMatch Create(User friend)
	{
		// A null friend creates a random match, any other user a match with that friend.
		if (friend == null)
		{
			Matchups.CreateRandomMatch("Tiny", "TinyBlue");
		}
		else
		{
			Matchups.CreateFriendMatch(friend, "Tiny", "TinyBlue");
		}
		Frames();
		// The match just created is only read after the frames.
		return Matchups.CurrentMatchLoaded;
	}

	private static void AssertInOrder(string screen, params string[] texts)
	{
		// Each search starts at the index of the previous hit, not past its end. For texts "a","b"
		// on screen "ba", "a" is found at 1 and "b" is then looked for from 1 and missed, so the
		// order fails.
		int at = 0;
		foreach (string text in texts)
		{
			int next = screen.IndexOf(text, at);
			Assert.True(next >= 0, text + " not after position " + at + " in:\n" + screen);
			at = next;
		}
	}

	[Fact]
	public void LobbyListsMyTurnAndTheirTurnOnceTheStandInOpponentPlayed()
	{
		Start();
		MultiplayerMatch friendMatch = Create(Ann);
		PlayTurn(MyRequest(), friendMatch.Url, 120, "my ride");
		Create(null);

		OpenLobby();

		// The stand-in joined the random match with the ride last sent, so the match is the
		// player's turn, and Ann's match waits on hers.
		AssertInOrder(MenuScreen.Print(), "\"Your turn\"", "\"Rider 2\"", "\"Play turn\"", "\"Their turn\"", "\"Ann\"", "\"Waiting for your opponent's turn\"");
		Click("Play turn");
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("my ride", Matchups.CurrentMatchLoaded.Matchup.Opponent.Turn.ReplayData);
	}

	[Fact]
	public void AFingerPullingTheListPastItsStartShowsTheStandInsTurnOnThePage()
	{
		// No wait between updates.
		PutBackendConfig("KeyValues", "Key\tValue\nLOBBY_PULL_UPDATE_TIMER\t-1\n");
		Start();
		MultiplayerMatch match = Create(null);
		OpenLobby();
		MetroMenuPage lobby = Stack.Peek();
		PlayTurn(MyRequest(), match.Url, 120, "my ride");

		Assert.True(MenuScreen.Drag("Your turn", new Vector3(0f, -50f, 0f)));
		Frames();
		Assert.DoesNotContain("\"Rider 1\"", MenuScreen.Print());
		Assert.True(MenuScreen.Drag("Your turn", new Vector3(0f, -200f, 0f)));
		Frames();
		AssertInOrder(MenuScreen.Print(), "\"Your turn\"", "\"Rider 1\"", "\"Play\"");
		// The refresh fills the same lobby page instead of pushing a new one.
		Assert.Same(lobby, Stack.Peek());
	}

	[Fact]
	public void AFriendMatchStartsFromTheFriendsNotInAGameYet()
	{
		Start();
		// Bob already has a match with the player, so only Ann is offered in the friend picker.
		Create(new User("2", "Bob", "Bob", true));
		OpenLobby();
		Click("Play a\nfriend");
		string screen = MenuScreen.Print();
		Assert.Contains("\"Ann\"", screen);
		Assert.DoesNotContain("\"Bob\"", screen);

		Click("Ann");
		Assert.IsType<MetroMenuSelectBike>(Stack.Peek());
		// The bike page, once a bike is chosen:
		Stack.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());
		Matchups.CreateFriendMatch(Ann, "Tiny", "TinyBlue");
		Frames();

		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal("Ann", Matchups.CurrentMatchLoaded.OpponentInfo._displayName);
		Assert.Equal(GameMode.multiplayerFriend, Matchups.CurrentMatchLoaded.GameMode);
	}

	[Fact]
	public void TheFriendsToInviteAndTheRandomFriendLeaveOutTheOnesInAGame()
	{
		Start();
		// Cat is added without the app, and signing out and back in is needed to read the changed
		// file.
		File.AppendAllLines(FacebookClient.FriendsFile, new[] { "3\tCat\t0" });
		AutoSingleton<SocialManager>.Instance.Logout(SocialPlatform.facebook);
		AutoSingleton<GameFacebookManager>.Instance.Login(() => { });
		// With Bob and Cat both in matches, no friend without the app is left to invite.
		Create(new User("2", "Bob", "Bob", true));
		Create(new User("3", "Cat", "Cat", false));
		OpenLobby();
		Click("Play a\nfriend");
		Click("Invite friends");
		Assert.Contains("\"No friends yet\"", MenuScreen.Print());

		Click("X");
		Click("Play a\nfriend");
		// This seed's pick among Ann and Bob is Bob.
		UnityEngine.Random.seed = 2;
		Click("Random");
		Click("Play");
		Assert.Equal(GameMode.multiplayerFriend, Matchups.CurrentMatchLoaded.GameMode);
		Assert.Equal("Ann", Matchups.CurrentMatchLoaded.OpponentInfo._displayName);
	}

	[Fact]
	public void ARandomMatchIsCreatedWhenThereIsNoneToJoin()
	{
		Start();
		OpenLobby();
		Click("Random\nopponent");
		Assert.IsType<MetroMenuSelectBike>(Stack.Peek());

		// The bike page, once a bike is chosen:
		Stack.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());
		Matchups.CreateRandomMatch("Dirt450cc", "Dirt450ccOrange");
		Frames();

		Assert.Equal("Game", Application.loadedLevelName);
		MultiplayerMatch match = Matchups.CurrentMatchLoaded;
		Assert.Equal(GameMode.multiplayerRandom, match.GameMode);
		// A random match starts with no opponent.
		Assert.Null(match.OpponentInfo);
		Assert.Equal("Dirt450cc", match.Bike.BikeConfig.BikeID);
	}

	[Fact]
	public void AFinishedMatchIsDeletedFromTheListButNotFromTheOpponents()
	{
		Start();
		MultiplayerMatch match = Create(Ann);
		// After both sides' turns the match offers Delete in the player's list.
		PlayTurn(MyRequest(), match.Url, 80, "mine");
		Hashtable ann = AnnRequest();
		PlayTurn(ann, match.Url, 90, "hers");

		OpenLobby();
		AssertInOrder(MenuScreen.Print(), "\"Your turn\"", "\"Ann\"", "\"Play\"", "\"Delete\"");
		Click("Delete");
		Assert.DoesNotContain("\"Ann\"", MenuScreen.Print());

		((MetroMenuLobby)Stack.Peek()).RefreshMatches();
		Frames();
		Assert.DoesNotContain("\"Ann\"", MenuScreen.Print());
		// Asking with finished matches included, Ann's side still has the match.
		ann["IncludeFinished"] = true;
		Assert.Single(BackendServer.Instance.GetMatches(ann.toJson()).hashtableFromJson()["Matches"] as ArrayList);
	}

	[Fact]
	public void EachSidePlaysOneTurnARoundAndARematchStartsTheNext()
	{
		Start();
		MultiplayerMatch match = Create(Ann);
		Hashtable ann = AnnRequest();
		// Ann plays first, so the match comes back as the player's turn.
		PlayTurn(ann, match.Url, 90, "hers");
		Matchups.GetMatches(true);
		Frames();
		Assert.Single(_mine);

		Assert.Null(PlayTurn(MyRequest(), match.Url, 80, "mine").hashtableFromJson()["Error"]);
		// A second turn from the same side in one round is refused.
		Assert.NotNull(PlayTurn(MyRequest(), match.Url, 100, "again").hashtableFromJson()["Error"]);
		// With false the finished match is not in the over list; the call with true below lists it
		// as over and offers a rematch as the player's turn.
		Matchups.GetMatches(false);
		Frames();
		Assert.Empty(_mine);
		Assert.Empty(_over);

		Matchups.GetMatches(true);
		Frames();
		Assert.Equal(MatchupState.OVER, Assert.Single(_over).Matchup.State);
		Assert.Equal(GameMode.multiplayerRematch, _mine[0].GameMode);
		// The finished match is loaded before Rematch, which starts the next round with the chosen
		// bike.
		Matchups.GetMatch(match.Url, null);
		Frames();
		Matchups.Rematch("Dirt450cc", "Dirt450ccOrange");
		Frames();
		Assert.True(Matchups.CurrentMatchLoaded.IsPlayableForPlayer());
		Assert.Equal("Dirt450cc", Matchups.CurrentMatchLoaded.Bike.BikeConfig.BikeID);
	}

	[Fact]
	public void NoMoreThanTenMatchesAreOpenAtOnce()
	{
		Start();
		// Eleven creations against a limit of ten open matches leave ten in the turn lists and log
		// the refusal.
		for (int i = 0; i < 11; i++)
		{
			Matchups.CreateRandomMatch("Tiny", "TinyBlue");
		}
		Matchups.GetMatches(true);
		Frames();

		Assert.True(_limitReached);
		Assert.Equal(10, _theirs.Count + _mine.Count);
		Assert.Contains("too many open matches", Log);
	}

	[Fact]
	public void ASecondMatchWithTheSameFriendShowsTheOneInProgress()
	{
		Start();
		Create(Ann);
		OpenLobby();
		// Ann is picked again on the bike page, as a random pick among friends may do.
		MetroMenuSelectBike selectBike = MetroMenuPage.Create<MetroMenuSelectBike>();
		selectBike.Setup(GameMode.multiplayerFriend, Ann);
		Stack.Push(selectBike);
		Stack.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());
		Matchups.CreateFriendMatch(Ann, "Tiny", "TinyBlue");
		Frames();

		Assert.Contains("\"Match in progress\"", MenuScreen.Print());
		Click("Open match");
		Assert.IsType<MetroMenuLobby>(Stack.Peek());
	}
}
