/// <summary>
/// The slam tutorial's run, then the menu page the player came from.
/// </summary>
public class LoadConfigTutorial : LoadConfig
{
	private LoadConfigMenu.NextMenuPage _nextPage;

	public LoadConfigTutorial(LoadConfigMenu.NextMenuPage nextPage)
	{
		_nextPage = nextPage;
	}

	public override string LevelName
	{
		get { return "Game"; }
	}

	/// <summary>
	/// The tutorial run is not in the build yet: the player goes straight back to the menu.
	/// </summary>
	public override void Load()
	{
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(_nextPage));
	}
}
