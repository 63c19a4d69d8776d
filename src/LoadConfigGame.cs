/// <summary>
/// The game scene, with the run the player asked for: a bike and a mode, and for multiplayer the
/// match whose turn it is.
/// </summary>
public class LoadConfigGame : LoadConfig
{
	public Bike Bike { get; private set; }
	public GameMode Mode { get; private set; }
	public MultiplayerMatch Match { get; private set; }

	public LoadConfigGame(Bike bike, GameMode mode, MultiplayerMatch match)
	{
		Bike = bike;
		Mode = mode;
		Match = match;
	}

	public LoadConfigGame(MultiplayerMatch match) : this(match.Bike, match.GameMode, match)
	{
	}

	public override string LevelName
	{
		get { return "Game"; }
	}

	/// <summary>
	/// The run's managers are not in the build yet: the game scene opens empty.
	/// </summary>
	public override void Load()
	{
	}
}
