/// <summary>
/// What LoadingManager loads: a scene and what the game sets up in it.
/// </summary>
public abstract class LoadConfig
{
	public abstract string LevelName { get; }

	public abstract void Load();
}
