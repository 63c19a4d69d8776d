/// <summary>
/// The game scene, with the run the player asked for: a single-player run on a bike, a multiplayer
/// match's turn, or the playback of a round whose result the player has yet to see.
/// </summary>
public class LoadConfigGame : LoadConfig
{
	public Match Match { get; private set; }

	public LoadConfigGame(Bike bike, GameMode mode, Match match)
	{
		Match = match ?? new Match(bike, mode);
	}

	public LoadConfigGame(MultiplayerMatch match) : this(match.Bike, match.GameMode, match)
	{
	}

	public override string LevelName
	{
		get { return "Game"; }
	}

	public override void Load()
	{
		if (Match.GameMode == GameMode.single)
		{
			AutoSingleton<SinglePlayerGameManager>.Instance.Setup(this);
		}
		else if (((MultiplayerMatch)Match).PlayerNeedsToSeeResultsScreen())
		{
			AutoSingleton<MultiplayerResultsManager>.Instance.Setup(this);
		}
		else
		{
			AutoSingleton<MultiPlayerGameManager>.Instance.Setup(this);
		}
	}
}
