using UnityEngine;

/// <summary>
/// The slam tutorial's run on the player's bike, then the menu page the player came from.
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

	public override void Load()
	{
		BikesManager bikes = AutoSingleton<BikesManager>.Instance;
		string bikeID = Preference.GetString("lastSelectedBike", bikes.GetUnlockedBikes()[0].BikeConfig.BikeID);
		Bike bike = bikes.GetAllBikes().Find(b => b.BikeConfig.BikeID == bikeID);
		AutoSingleton<SlamTutorialGameManager>.Instance.Setup(new LoadConfigGame(bike, GameMode.single, null), () =>
		{
			AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(_nextPage), false);
		});
	}
}
