using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The multiplayer turn, its end screen and pause, and the playback of a round's result, from the
/// lobby as the player reaches it; then the rules of the rounds on the backend.
/// </summary>
public class MultiplayerTests : GameTest
{
	private static readonly User Ann = new User("1", "Ann", "Ann", true);

	private static BackendMatchupManager Matchups
	{
		get { return AutoSingleton<BackendMatchupManager>.Instance; }
	}

	private static MetroMenuStack Stack
	{
		get { return AutoSingleton<MetroMenuStack>.Instance; }
	}

	private static MetroMenuPage Top
	{
		get { return Stack.Peek(); }
	}

	private static LootItem Bucks
	{
		get { return LootItemFactory.Create("buck"); }
	}

	/// <summary>
	/// A start at level 3, signed in to Facebook with Ann as a friend who has the game.
	/// </summary>
	private void Start()
	{
		File.WriteAllText("PlayerPrefs.json", "{\"XP\":\"300\"}");
		File.WriteAllLines(FacebookClient.FriendsFile, new[] { "1\tAnn\t1" });
		Boot();
		Random.seed = 7;
		AutoSingleton<GameFacebookManager>.Instance.Login(() => { });
	}

	private static void OpenLobby()
	{
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.multiplayerLobby), false);
		Frames(3);
		if (MenuScreen.Print().Contains("\"OK\""))
		{
			Click("OK");
		}
	}

	private static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			PlayerLoop.Frame(PlayerLoop.FrameTime);
		}
	}

	private static void Click(string text)
	{
		Assert.True(MenuScreen.Click(text), text + " not on screen:\n" + MenuScreen.Print());
		Frames(3);
	}

	private static void RunUntil(System.Func<bool> done, float seconds)
	{
		for (float t = 0f; t < seconds && !done(); t += PlayerLoop.FrameTime)
		{
			PlayerLoop.Frame(PlayerLoop.FrameTime);
		}
		Assert.True(done(), "not within " + seconds + " s:\n" + MenuScreen.Print());
	}

	private static void AssertInOrder(params string[] texts)
	{
		string screen = MenuScreen.Print();
		int at = 0;
		foreach (string text in texts)
		{
			int next = screen.IndexOf(text, at);
			Assert.True(next >= 0, text + " not after position " + at + " in:\n" + screen);
			at = next;
		}
	}

	/// <summary>
	/// The run ended by a crash a second in, up to its end screen (a run of 0 m would show as the
	/// end screen of a turn already sent).
	/// </summary>
	private static void Crash()
	{
		PlayerLoop.Run(1f);
		Object.FindObjectOfType<BikeController>().Crash();
		RunUntil(() => Top is MetroMenuMultiplayerModeEndRun, 15f);
	}

	private static Hashtable AnnRequest()
	{
		Hashtable request = BackendServer.Instance.RegisterProfile("{\"FacebookId\":\"1\"}").hashtableFromJson();
		request["Version"] = GameVersion.VERSION;
		return request;
	}

	private static Hashtable MyRequest()
	{
		return AutoSingleton<BackendManager>.Instance.PlayerRequest();
	}

	/// <summary>
	/// A turn sent, and finalized unless said otherwise, with a replay of a five-second ride.
	/// </summary>
	private static Hashtable Send(Hashtable request, string url, int score, bool finalize = true)
	{
		Replay replay = new Replay();
		for (int i = 0; i < 50; i++)
		{
			replay.AddSample("Bike", new ReplayFrame(new Vector2(i, 0f), 0f));
		}
		request["Url"] = url;
		request["Score"] = score;
		request["HeadSkin"] = "helmetClassic";
		request["BodySkin"] = "skinJeans";
		request["Replay"] = replay.ToJsonData().toJson();
		string answer = BackendServer.Instance.SetTurn(request.toJson());
		return (finalize ? BackendServer.Instance.FinalizeTurn(request.toJson()) : answer).hashtableFromJson();
	}

	private static MultiplayerMatch View(Hashtable request, string url)
	{
		request["Url"] = url;
		return MultiplayerMatch.FromJsonData(BackendServer.Instance.GetMatch(request.toJson()).hashtableFromJson());
	}

	private static string CreateAnnMatch()
	{
		Matchups.CreateFriendMatch(Ann, "Tiny", "TinyBlue");
		Frames(2);
		return Matchups.CurrentMatchLoaded.Url;
	}

	[Fact]
	public void ATurnFromTheLobbyEndsOnBothPlayersRetriesWhenPaidAndIsSentBackToTheLobby()
	{
		Start();
		OpenLobby();
		Click("Random opponent");
		// The bike page, once a bike is chosen:
		Stack.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());
		Matchups.CreateRandomMatch("Tiny", "TinyBlue");
		Frames(3);
		Assert.IsType<MultiplayerGameHud>(Top);
		PlayerLoop.Run(1f);
		Assert.Matches("MetroLabel \"5[0-9] s\"", MenuScreen.Print());

		Crash();
		Frames(2);
		AssertInOrder("\"Retry\"", "\"10\"", "\"Send\"", "\"You\"", " m\"", "\"Waiting for an opponent\"");
		// Retry costs bucks the player does not have: the store opens instead.
		Click("Retry");
		Assert.IsType<MetroMenuIAP>(Top);
		Click("Back");
		Assert.IsType<MetroMenuMultiplayerModeEndRun>(Top);
		// Paid, it rides the turn again, and the next retry costs more.
		AutoSingleton<LootManager>.Instance.Add(new Inventory(Bucks, 10));
		Click("Retry");
		Assert.IsType<MultiplayerGameHud>(Top);
		Assert.Equal(0, AutoSingleton<LootManager>.Instance.Get(Bucks).Amount);
		Crash();
		Frames(2);
		AssertInOrder("\"Retry\"", "\"20\"", "\"Send\"");

		Click("Send");
		RunUntil(() => Top is MetroMenuLobby && MenuScreen.Print().Contains("\"Rider 1\""), 10f);
		// The stand-in answered with its turn: the round is over, and its result is the player's
		// to see.
		AssertInOrder("\"Your turn\"", "\"Rider 1\"", "\"Play\"");
		Matchups.GetMatch(Matchups.CurrentMatchLoaded.Url, null);
		Frames(2);
		Assert.True(Matchups.CurrentMatchLoaded.PlayerNeedsToSeeResultsScreen());
	}

	[Fact]
	public void ARandomOpponentJoinedOnceATurnWasSentHasRiddenItAndRidesAsAGhost()
	{
		Start();
		Send(MyRequest(), CreateAnnMatch(), 120);
		OpenLobby();
		Click("Random opponent");
		RunUntil(() => Object.FindObjectOfType<ReplayPuppet>() != null, 3f);
		Assert.IsType<MultiplayerGameHud>(Top);
		Assert.Equal("Rider 2", Matchups.CurrentMatchLoaded.OpponentInfo._displayName);
		Assert.Equal(108, Matchups.CurrentMatchLoaded.GetOpponentScore());
	}

	[Fact]
	public void TheRoundsResultPlaysBackAsTwoGhostsAndTheWinnersTallyGrowsBeforeTheRematch()
	{
		Start();
		string url = CreateAnnMatch();
		Send(MyRequest(), url, 120);
		Send(AnnRequest(), url, 90);

		OpenLobby();
		AssertInOrder("\"Your turn\"", "\"Ann\"", "\"Play\"");
		Click("Play");
		Assert.IsType<MetroMenuSelectBike>(Top);
		// The bike page, once a bike is chosen:
		Stack.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());
		Matchups.Rematch("Tiny", "TinyBlue");
		Frames(5);

		// The playback lasts while both ghosts ride, until Skip.
		Assert.IsType<MultiplayerResultsHud>(Top);
		Assert.NotNull(Object.FindObjectOfType<ReplayPuppet>());
		PlayerLoop.Run(1f);
		Assert.IsType<MultiplayerResultsHud>(Top);
		Click("Skip");
		RunUntil(() => MenuScreen.Print().Contains("MenuSprite/trophy"), 8f);
		AssertInOrder("\"1\"", "GameSprite/VS", "\"0\"", "\"Play turn\"", "MenuSprite/trophy", "\"You\"", "\"120 m\"", "\"Ann\"", "\"90 m\"");

		Click("Play turn");
		RunUntil(() => Top is MultiplayerGameHud, 3f);
		Assert.False(Matchups.CurrentMatchLoaded.PlayerNeedsToSeeResultsScreen());
	}

	[Fact]
	public void TheResultOfARandomMatchPlaysBackWithNoSignIn()
	{
		File.WriteAllText("PlayerPrefs.json", "{\"XP\":\"300\"}");
		Boot();
		OpenLobby();
		Click("Random opponent");
		Click("Play");
		Crash();
		Frames(2);
		Click("Send");
		RunUntil(() => Top is MetroMenuLobby && MenuScreen.Print().Contains("\"Rider 1\""), 10f);
		// The lobby's Play, then the bike page's.
		Click("Play");
		Click("Play");
		Assert.IsType<MultiplayerResultsHud>(Top);
		RunUntil(() => MenuScreen.Print().Contains("MenuSprite/trophy"), 15f);
		AssertInOrder("\"You\"", "\"Rider 1\"");
	}

	[Fact]
	public void ThePauseResumesTheTurnAndSellsARetryAtAPriceThatGrows()
	{
		Start();
		CreateAnnMatch();
		OpenLobby();
		Click("Play turn");
		Assert.IsType<MultiplayerGameHud>(Top);
		PlayerLoop.Run(1f);

		AutoSingleton<LootManager>.Instance.Add(new Inventory(Bucks, 25));
		Click("GameSprite/buttonPause");
		Assert.IsType<MetroMenuMultiplayerPause>(Top);
		Click("Resume");
		Assert.IsType<MultiplayerGameHud>(Top);
		Assert.False(AutoSingleton<PauseManager>.Instance.IsPaused());

		Click("GameSprite/buttonPause");
		AssertInOrder("\"Retry\"", "\"10\"", "\"Resume\"");
		Click("Retry");
		Assert.IsType<MultiplayerGameHud>(Top);
		Assert.Equal(15, AutoSingleton<LootManager>.Instance.Get(Bucks).Amount);
		Assert.Equal(1, Matchups.CurrentMatchLoaded.RetryCount);

		// The next retry costs 20, more than is left: the store opens and nothing is paid.
		Click("GameSprite/buttonPause");
		AssertInOrder("\"Retry\"", "\"20\"");
		Click("Retry");
		Assert.IsType<MetroMenuIAP>(Top);
		Assert.Equal(15, AutoSingleton<LootManager>.Instance.Get(Bucks).Amount);
	}

	[Fact]
	public void ATurnSentIsThePlayersUntilFinalizedAndOnlyThenTheOpponentsToAnswer()
	{
		Start();
		string url = CreateAnnMatch();
		Hashtable ann = AnnRequest();
		Send(MyRequest(), url, 120, false);
		Assert.True(View(MyRequest(), url).IsPlayableForPlayer());
		Assert.False(View(ann, url).Matchup.Opponent.Turn.Played);
		Assert.Equal(0, View(ann, url).GetOpponentScore());

		// A retry sends the turn again; Send finalizes it.
		Send(MyRequest(), url, 130);
		Assert.False(View(MyRequest(), url).IsPlayableForPlayer());
		Assert.True(View(ann, url).IsPlayableForPlayer());
		Assert.Equal(130, View(ann, url).GetOpponentScore());
		Assert.NotNull(Send(MyRequest(), url, 140)["Error"]);
	}

	[Fact]
	public void TheLongerRideWinsTheRoundADrawCountsForNobodyAndTheFirstToPlaySeesTheResultLater()
	{
		Start();
		string url = CreateAnnMatch();
		Hashtable ann = AnnRequest();
		Send(MyRequest(), url, 120);
		Send(ann, url, 90);
		MultiplayerMatch annView = View(ann, url);
		Assert.Equal(MatchupState.OVER, annView.Matchup.State);
		Assert.False(annView.PlayerNeedsToSeeResultsScreen());
		Assert.Equal(1, annView.Matchup.Player.TotalLosses);
		Assert.Equal(1, annView.Matchup.Opponent.TotalWins);

		// The rematch's match still shows the round the player has yet to see.
		Matchups.GetMatch(url, null);
		Frames(2);
		Matchups.Rematch("Tiny", "TinyBlue");
		Frames(2);
		MultiplayerMatch mine = Matchups.CurrentMatchLoaded;
		Assert.True(mine.PlayerNeedsToSeeResultsScreen());
		Assert.True(mine.IsPlayableForPlayer());
		Assert.Equal(120, mine.Matchup.Player.Turn.Score);
		Assert.Equal(90, mine.GetOpponentScore());
		Matchups.RefreshCurrentMatch();
		Frames(2);
		Assert.False(Matchups.CurrentMatchLoaded.Matchup.Player.Turn.Played);

		Send(ann, url, 100);
		Send(MyRequest(), url, 100);
		mine = View(MyRequest(), url);
		Assert.Equal(1, mine.Matchup.Player.TotalWins);
		Assert.Equal(0, mine.Matchup.Player.TotalLosses);
		Assert.Equal(0, mine.Matchup.Opponent.TotalWins);
	}

	[Fact]
	public void ARetryCostsTwiceThePreviousCountingTheRetriesAlreadySent()
	{
		Start();
		Assert.Equal(10, Matchups.GetRetryPrice(0).Amount);
		Assert.Equal(20, Matchups.GetRetryPrice(1).Amount);
		Assert.Equal(40, Matchups.GetRetryPrice(2).Amount);
		Assert.Equal("buck", Matchups.GetRetryPrice(0).LootItem.ID);

		string url = CreateAnnMatch();
		Hashtable request = MyRequest();
		request["Retries"] = 2;
		Send(request, url, 50, false);
		Matchups.GetMatch(url, null);
		Frames(2);
		MultiplayerMatch match = Matchups.CurrentMatchLoaded;
		Assert.Equal(40, match.GetRetryPrice().Amount);
		match.RetryCount = 3;
		Assert.Equal(80, match.GetRetryPrice().Amount);
	}
}
