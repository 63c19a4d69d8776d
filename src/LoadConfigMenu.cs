/// <summary>
/// The menu scene: the main menu, with the page the player goes to next on top of it.
/// </summary>
public class LoadConfigMenu : LoadConfig
{
	public enum NextMenuPage
	{
		mainMenu,
		options,
		singlePlayerBikeSelection,
		multiplayerLobby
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
		MetroMenuStack stack = AutoSingleton<MetroMenuStack>.Instance;
		stack.Push(MetroMenuPage.Create<MetroMenuMain>(), MetroAnimation.none);
		switch (_nextPage)
		{
		case NextMenuPage.options:
			stack.Push(MetroMenuPage.Create<MetroMenuOptions>(), MetroAnimation.fade);
			break;
		case NextMenuPage.singlePlayerBikeSelection:
			MetroMenuSelectBike selectBike = MetroMenuPage.Create<MetroMenuSelectBike>();
			selectBike.Setup(GameMode.single);
			stack.Push(selectBike, MetroAnimation.fade);
			break;
		case NextMenuPage.multiplayerLobby:
			stack.Push(MetroMenuPage.Create<MetroMenuLobby>().Setup(), MetroAnimation.fade);
			break;
		}
	}
}
