/// <summary>
/// A run to play: the bike and the game mode.
/// </summary>
public class Match
{
	private Bike _bike;

	public GameMode GameMode { get; set; }

	public Match(Bike bike, GameMode gameMode)
	{
		_bike = bike;
		GameMode = gameMode;
	}

	protected Match()
	{
	}

	public virtual Bike Bike
	{
		get { return _bike; }
	}
}
