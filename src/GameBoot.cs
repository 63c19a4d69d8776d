using UnityEngine;

/// <summary>
/// What the first scene holds: it creates the managers that live for the whole game, Database
/// first, as every table registers with it and the others read the tables, then opens the menu.
/// </summary>
public class GameBoot : MonoBehaviour
{
	private void Awake()
	{
		AutoSingleton<Database>.Instance.Create();
		AutoSingleton<PersistenceManager>.Instance.Create();
		AutoSingleton<LootManager>.Instance.Create();
		AutoSingleton<GameStatsManager>.Instance.Create();
		AutoSingleton<MissionManager>.Instance.Create();
		AutoSingleton<BikesManager>.Instance.Create();
		AutoSingleton<FriendsManager>.Instance.Create();
		AutoSingleton<BackendCredentialsManager>.Instance.Create();
		AutoSingleton<BackendManager>.Instance.Create();
		AutoSingleton<BackendCloudManager>.Instance.Create();
		AutoSingleton<BackendCloudProfileIdentityManager>.Instance.Create();
		AutoSingleton<Preference>.Instance.Create();
		AutoSingleton<SkinsManager>.Instance.Create();
		AutoSingleton<IAPManager>.Instance.Create();
		AutoSingleton<BlackMarketManager>.Instance.Create();
		AutoSingleton<Rooflog>.Instance.Create();
		AutoSingleton<MetroWidgetNotificationManager>.Instance.Create();
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.mainMenu), false);
	}
}
