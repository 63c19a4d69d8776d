/// <summary>
/// The game scene, with the run the player asked for: a single-player run on a bike, or a
/// multiplayer match's turn.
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
	}
}
