/// <summary>
/// The menu scene, opened on the page the player goes to next.
/// </summary>
public class LoadConfigMenu : LoadConfig
{
	public enum NextMenuPage
	{
		options
	}

	private NextMenuPage _nextPage;

	public LoadConfigMenu(NextMenuPage nextPage)
	{
		_nextPage = nextPage;
	}

	public override string LevelName
	{
		get { return "Menu"; }
	}

	public override void Load()
	{
		AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuOptions>(), MetroAnimation.fade);
	}
}
