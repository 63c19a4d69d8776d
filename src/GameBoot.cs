using UnityEngine;

/// <summary>
/// What the first scene holds: it creates the managers that live for the whole game, Database
/// first, as every table registers with it and the others read the tables, then opens the menu.
/// The scene's other objects go when the menu's scene is loaded.
/// </summary>
public class GameBoot : MonoBehaviour
{
	private void Awake()
	{
		Keep(AutoSingleton<Database>.Instance);
		Keep(AutoSingleton<PersistenceManager>.Instance);
		Keep(AutoSingleton<LootManager>.Instance);
		Keep(AutoSingleton<GameStatsManager>.Instance);
		Keep(AutoSingleton<MissionManager>.Instance);
		Keep(AutoSingleton<BikesManager>.Instance);
		Keep(AutoSingleton<FriendsManager>.Instance);
		Keep(AutoSingleton<BackendCredentialsManager>.Instance);
		Keep(AutoSingleton<BackendManager>.Instance);
		Keep(AutoSingleton<BackendCloudManager>.Instance);
		Keep(AutoSingleton<BackendCloudProfileIdentityManager>.Instance);
		Keep(AutoSingleton<Preference>.Instance);
		Keep(AutoSingleton<SkinsManager>.Instance);
		Keep(AutoSingleton<IAPManager>.Instance);
		Keep(AutoSingleton<BlackMarketManager>.Instance);
		Keep(AutoSingleton<Rooflog>.Instance);
		Keep(AutoSingleton<BackendMatchupManager>.Instance);
		Keep(AutoSingleton<LevelsManager>.Instance);
		Keep(AutoSingleton<LeaderboardsManager>.Instance);
		Keep(AutoSingleton<AchievementsManager>.Instance);
		AutoSingleton<GameEveryplayManager>.Instance.Create();
		Keep(AutoSingleton<MetroWidgetNotificationManager>.Instance);
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.mainMenu), false);
	}

	/// <summary>
	/// The managers of the whole game outlive the scenes.
	/// </summary>
	private static void Keep(MonoBehaviour manager)
	{
		DontDestroyOnLoad(manager.gameObject);
	}
}
