// Stand-in for the game's backend server: the matches. A match has two sides, its creator's and
// the opponent's: a friend known by Facebook id, a stand-in opponent, or nobody yet in a random
// match. In each round both sides play one turn, in either order: a turn is sent, may be sent
// again (a retry), and counts once finalized. The round is OVER once both turns count: the
// higher score wins it and the sides' tallies of wins and losses grow; a rematch starts the next.
// Until a side has seen a decided round's result, its view of the match shows that round's turns.
// A request names the caller (Rid, FacebookId), the game's Version and the match's Url; an answer
// that failed is {"Error": text}, with the Url of the match in the way when there is one.
// Stand-in opponents join the caller's random matches when the caller lists them, and play the
// turn last sent to the server (its replay), ending 10% short of its score and crash. When no
// other player's random match waits, a stand-in's match that it has so played waits instead,
// once a turn has been sent.
using System;
using System.Collections;
using System.Collections.Generic;

public partial class BackendServer
{
	private const int MaxOpenMatches = 10;
	private const string Pending = "PENDING";
	private static readonly Version MinMatchupVersion = new Version(1, 0, 0);

	private readonly List<Hashtable> _matches = new List<Hashtable>();
	private readonly Dictionary<string, string> _replays = new Dictionary<string, string>();
	private Hashtable _lastTurn;

	// GET /matchups {..., "IncludeFinished"}: {"Matches", "LimitReached", "VersionCanCreateMatchup"}.
	// A finished match whose result the caller has yet to see is listed without IncludeFinished too.
	public string GetMatches(string request)
	{
		Hashtable data = request.hashtableFromJson();
		if (Find(data, "Rid") == null)
		{
			return Error("unknown profile");
		}
		PlayStandIns(data);
		ArrayList matches = new ArrayList();
		foreach (Hashtable match in _matches)
		{
			int side = SideOf(match, data);
			if (side >= 0 && (true.Equals(data["IncludeFinished"]) || IsPending(match) || true.Equals(Sides(match)[side]["ResultUnseen"])))
			{
				matches.Add(View(match, side));
			}
		}
		Hashtable answer = new Hashtable();
		answer["Matches"] = matches;
		answer["LimitReached"] = OpenMatches(data) >= MaxOpenMatches;
		answer["VersionCanCreateMatchup"] = CanCreateMatchup(data);
		return answer.toJson();
	}

	// GET /matchup {..., "Url", "ResultSeen"}: with ResultSeen, the caller has now seen the result
	// of the round last decided.
	public string GetMatch(string request)
	{
		Hashtable data = request.hashtableFromJson();
		Hashtable match = FindMatch(data);
		if (match == null)
		{
			return Error("no such match");
		}
		if (true.Equals(data["ResultSeen"]))
		{
			Sides(match)[SideOf(match, data)].Remove("ResultUnseen");
		}
		return View(match, SideOf(match, data)).toJson();
	}

	// POST /matchup {..., "BikeId", "PaintJobId", "Name"}, with "FriendId" and "FriendName" for a
	// friend's match, else a random one: the new match, the caller's side first.
	public string CreateMatch(string request)
	{
		Hashtable data = request.hashtableFromJson();
		string error = CheckCanCreate(data);
		if (error != null)
		{
			return Error(error);
		}
		string friendId = data["FriendId"] as string;
		Hashtable existing = _matches.Find(m => friendId != null && SideOf(m, data) >= 0 && Opponent(m, data) != null && friendId == Opponent(m, data)["FacebookId"] as string);
		if (existing != null)
		{
			return Conflict(existing);
		}
		Hashtable friend = null;
		if (friendId != null)
		{
			friend = NewSide(null, friendId, data["FriendName"] as string);
		}
		return View(NewMatch(friendId == null, PlayerSide(data), friend), 0).toJson();
	}

	// POST /matchup/join {..., "Name"}: a place in another player's random
	// match that waits for an opponent, else in a stand-in's. The caller's own waiting one is in
	// the way.
	public string JoinRandomMatch(string request)
	{
		Hashtable data = request.hashtableFromJson();
		string error = CheckCanCreate(data);
		if (error != null)
		{
			return Error(error);
		}
		Hashtable own = _matches.Find(m => IsWaiting(m) && SideOf(m, data) == 0);
		if (own != null)
		{
			return Conflict(own);
		}
		Hashtable match = _matches.Find(IsWaiting);
		if (match == null && _lastTurn != null)
		{
			match = NewMatch(true, NewSide(null, null, "Rider " + (_matches.Count + 1)), null);
			Play(match, 0, StandInTurn());
		}
		if (match == null)
		{
			return Error("no match to join");
		}
		Sides(match)[1] = PlayerSide(data);
		return View(match, 1).toJson();
	}

	// POST /matchup/turn {..., "Url", "Score", "Xp", "Stars", "Retries", "CrashDistance",
	// "HeadSkin", "BodySkin", "Replay"}: the caller's turn of the round, in place of the one they
	// sent before. Its replay is kept for download at the turn's ReplayUrl.
	public string SetTurn(string request)
	{
		Hashtable data = request.hashtableFromJson();
		Hashtable match = FindMatch(data);
		if (match == null || !IsPending(match) || Played(Sides(match)[SideOf(match, data)]))
		{
			return Error("no turn to play");
		}
		int side = SideOf(match, data);
		string replayUrl = "replays/" + (_replays.Count + 1);
		_replays[replayUrl] = data["Replay"] as string;
		_lastTurn = new Hashtable();
		foreach (string key in new string[] { "Score", "Xp", "Stars", "Retries", "CrashDistance", "HeadSkin", "BodySkin" })
		{
			_lastTurn[key] = data[key];
		}
		_lastTurn["ReplayUrl"] = replayUrl;
		Sides(match)[side]["Turn"] = _lastTurn;
		return View(match, side).toJson();
	}

	// POST /matchup/turn/finalize {..., "Url"}: the turn the caller sent counts.
	public string FinalizeTurn(string request)
	{
		Hashtable data = request.hashtableFromJson();
		Hashtable match = FindMatch(data);
		if (match == null || !IsPending(match) || Played(Sides(match)[SideOf(match, data)]) || !Turn(Sides(match)[SideOf(match, data)]).ContainsKey("ReplayUrl"))
		{
			return Error("no turn to finalize");
		}
		int side = SideOf(match, data);
		Play(match, side, Turn(Sides(match)[side]));
		return View(match, side).toJson();
	}

	// POST /matchup/rematch {..., "Url", "BikeId", "PaintJobId"}: the next round of a finished
	// match, the caller on their new bike.
	public string Rematch(string request)
	{
		Hashtable data = request.hashtableFromJson();
		Hashtable match = FindMatch(data);
		if (match == null || IsPending(match))
		{
			return Error("no finished match");
		}
		match["State"] = Pending;
		foreach (Hashtable each in Sides(match))
		{
			each["Turn"] = new Hashtable();
		}
		int side = SideOf(match, data);
		Sides(match)[side]["BikeId"] = data["BikeId"];
		Sides(match)[side]["PaintJobId"] = data["PaintJobId"];
		return View(match, side).toJson();
	}

	// POST /matchup/delete {..., "Url"}: a finished match leaves the caller's list; the opponent
	// keeps it.
	public string DeleteMatch(string request)
	{
		Hashtable data = request.hashtableFromJson();
		Hashtable match = FindMatch(data);
		if (match == null || IsPending(match))
		{
			return Error("no finished match");
		}
		Sides(match)[SideOf(match, data)]["Deleted"] = true;
		return "{}";
	}

	// GET <ReplayUrl>: {"Replay": the replay as its player sent it}.
	public string GetReplay(string request)
	{
		string replay;
		if (!_replays.TryGetValue(request.hashtableFromJson()["Url"] as string ?? string.Empty, out replay))
		{
			return Error("no such replay");
		}
		Hashtable answer = new Hashtable();
		answer["Replay"] = replay;
		return answer.toJson();
	}

	private void PlayStandIns(Hashtable request)
	{
		for (int i = 0; i < _matches.Count && _lastTurn != null; i++)
		{
			Hashtable match = _matches[i];
			if (!true.Equals(match["Random"]) || SideOf(match, request) < 0 || !IsPending(match))
			{
				continue;
			}
			if (Sides(match)[1] == null)
			{
				Sides(match)[1] = NewSide(null, null, "Rider " + (i + 1));
			}
			int other = 1 - SideOf(match, request);
			Hashtable standIn = Sides(match)[other];
			if (standIn["Rid"] == null && standIn["FacebookId"] == null && !Played(standIn))
			{
				Play(match, other, StandInTurn());
			}
		}
	}

	// A stand-in's turn: the turn last sent, 10% short of its score and crash.
	private Hashtable StandInTurn()
	{
		Hashtable turn = (Hashtable)_lastTurn.Clone();
		turn["Score"] = Score(_lastTurn) * 9 / 10;
		turn["CrashDistance"] = Convert.ToInt32(_lastTurn["CrashDistance"] ?? 0) * 9 / 10;
		return turn;
	}

	private Hashtable NewMatch(bool random, Hashtable creator, Hashtable opponent)
	{
		Hashtable match = new Hashtable();
		match["Url"] = "matchups/" + (_matches.Count + 1);
		match["Random"] = random;
		match["State"] = Pending;
		match["Seed"] = _matches.Count + 1;
		match["Sides"] = new Hashtable[] { creator, opponent };
		_matches.Add(match);
		return match;
	}

	// The side's turn counts; when it is the round's second, the round is decided, and the other
	// side has its result to see.
	private static void Play(Hashtable match, int side, Hashtable turn)
	{
		Hashtable[] sides = Sides(match);
		turn["Played"] = true;
		sides[side]["Turn"] = turn;
		if (!Played(sides[1 - side]))
		{
			return;
		}
		match["State"] = "OVER";
		match["Previous"] = new Hashtable[] { Turn(sides[0]), Turn(sides[1]) };
		sides[1 - side]["ResultUnseen"] = true;
		int lead = Score(Turn(sides[0])) - Score(Turn(sides[1]));
		if (lead != 0)
		{
			Hashtable winner = sides[lead > 0 ? 0 : 1];
			Hashtable loser = sides[lead > 0 ? 1 : 0];
			winner["Wins"] = Convert.ToInt32(winner["Wins"] ?? 0) + 1;
			loser["Losses"] = Convert.ToInt32(loser["Losses"] ?? 0) + 1;
		}
	}

	private static Hashtable Turn(Hashtable side)
	{
		return (Hashtable)side["Turn"];
	}

	private static int Score(Hashtable turn)
	{
		return Convert.ToInt32(turn["Score"] ?? 0);
	}

	private string CheckCanCreate(Hashtable request)
	{
		if (Find(request, "Rid") == null)
		{
			return "unknown profile";
		}
		if (!CanCreateMatchup(request))
		{
			return "game version too old";
		}
		return OpenMatches(request) >= MaxOpenMatches ? "too many open matches" : null;
	}

	private static bool CanCreateMatchup(Hashtable request)
	{
		Version version;
		return Version.TryParse(request["Version"] as string, out version) && version >= MinMatchupVersion;
	}

	private int OpenMatches(Hashtable request)
	{
		return _matches.FindAll(m => SideOf(m, request) >= 0 && IsPending(m)).Count;
	}

	// The caller's match named by the request's Url; null when there is none.
	private Hashtable FindMatch(Hashtable request)
	{
		return _matches.Find(m => (string)m["Url"] == request["Url"] as string && SideOf(m, request) >= 0);
	}

	private static bool IsPending(Hashtable match)
	{
		return (string)match["State"] == Pending;
	}

	private static bool IsWaiting(Hashtable match)
	{
		return true.Equals(match["Random"]) && Sides(match)[1] == null;
	}

	private static Hashtable[] Sides(Hashtable match)
	{
		return (Hashtable[])match["Sides"];
	}

	private static Hashtable Opponent(Hashtable match, Hashtable request)
	{
		return Sides(match)[1 - SideOf(match, request)];
	}

	private static bool Played(Hashtable side)
	{
		return side != null && true.Equals(Turn(side)["Played"]);
	}

	// The caller's side in the match, 0 or 1, found by their profile or their Facebook id; -1 when
	// they have none or deleted the match.
	private static int SideOf(Hashtable match, Hashtable request)
	{
		for (int i = 0; i < 2; i++)
		{
			Hashtable side = Sides(match)[i];
			if (side != null && !true.Equals(side["Deleted"]) && (SameId(side, request, "Rid") || SameId(side, request, "FacebookId")))
			{
				return i;
			}
		}
		return -1;
	}

	private static bool SameId(Hashtable side, Hashtable request, string key)
	{
		string id = side[key] as string;
		return !string.IsNullOrEmpty(id) && id == request[key] as string;
	}

	private static Hashtable PlayerSide(Hashtable request)
	{
		Hashtable side = NewSide(request["Rid"] as string, request["FacebookId"] as string, request["Name"] as string);
		side["BikeId"] = request["BikeId"];
		side["PaintJobId"] = request["PaintJobId"];
		return side;
	}

	private static Hashtable NewSide(string rid, string facebookId, string name)
	{
		Hashtable side = new Hashtable();
		side["Rid"] = rid;
		side["FacebookId"] = facebookId;
		side["Name"] = name;
		side["Turn"] = new Hashtable();
		return side;
	}

	// The match as the side sees it: their own side as Player, the turns of the round whose result
	// they have yet to see, and the opponent's turn once it counts. The other players' profiles
	// stay private.
	private static Hashtable View(Hashtable match, int side)
	{
		bool previous = true.Equals(Sides(match)[side]["ResultUnseen"]);
		Hashtable view = new Hashtable();
		view["Url"] = match["Url"];
		view["Random"] = match["Random"];
		view["State"] = match["State"];
		view["Seed"] = match["Seed"];
		view["PreviousResult"] = previous || !IsPending(match);
		view["PreviousResultSeen"] = !previous;
		view["Player"] = PublicSide(match, side, previous, true);
		view["Opponent"] = PublicSide(match, 1 - side, previous, false);
		return view;
	}

	private static Hashtable PublicSide(Hashtable match, int index, bool previous, bool own)
	{
		Hashtable side = Sides(match)[index];
		if (side == null)
		{
			return null;
		}
		Hashtable view = (Hashtable)side.Clone();
		view.Remove("Rid");
		view.Remove("Deleted");
		view.Remove("ResultUnseen");
		if (previous)
		{
			view["Turn"] = ((Hashtable[])match["Previous"])[index];
		}
		else if (!own && !Played(side))
		{
			view["Turn"] = new Hashtable();
		}
		return view;
	}

	private static string Conflict(Hashtable match)
	{
		Hashtable answer = new Hashtable();
		answer["Error"] = "match already created";
		answer["Url"] = match["Url"];
		return answer.toJson();
	}
}
