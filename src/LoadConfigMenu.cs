/// <summary>
/// The menu scene: the main menu, with the page the player goes to next on top of it (the lobby
/// under the bike selection of a rematch).
/// </summary>
public class LoadConfigMenu : LoadConfig
{
	public enum NextMenuPage
	{
		mainMenu,
		options,
		singlePlayerBikeSelection,
		multiplayerLobby,
		multiplayerBikeSelection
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
		case NextMenuPage.multiplayerBikeSelection:
			// The lobby under the page hears the rematch's match and starts its turn.
			stack.Push(MetroMenuPage.Create<MetroMenuLobby>().Setup(), MetroAnimation.none);
			MetroMenuSelectBike rematch = MetroMenuPage.Create<MetroMenuSelectBike>();
			rematch.Setup(AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded.GameMode);
			stack.Push(rematch, MetroAnimation.fade);
			break;
		}
	}
}
