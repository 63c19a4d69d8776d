/*
 * A persistent singleton that exposes each typed database through a static property. When it
 * wakes, it creates every database, subscribes to the content-loaded event, and asks the
 * downloader for cached configs. Each downloaded config is routed by its ConfigId to the database
 * registered under that id. Registered databases are looked up in _databases, which starts empty
 * and is filled only through RegisterDatabase. When the app resumes after a long enough pause, the
 * downloader is asked again.
 */
using UnityEngine;
using System.Collections.Generic;


public class Database : AutoSingleton<Database>
{
    public static KeyValuesDatabase KeyValuesDB { get; private set; }
    public static StringsDatabase StringsDB { get; private set; }
    public static LootItemsDatabase LootItemsDB { get; private set; }
    public static LevelsDatabase LevelsDB { get; private set; }
    public static BikesDatabase BikesDB { get; private set; }
    public static PickupsDatabase PickupsDB { get; private set; }
    public static LocationsDatabase LocationsDB { get; private set; }
    public static MissionsDatabase MissionsDB { get; private set; }
    public static StuntsDatabase StuntsDB { get; private set; }
    public static PowerupsDatabase PowerupsDB { get; private set; }
    public static ActionPropsDatabase ActionPropsDB { get; private set; }
    public static CollectiblesDatabase CollectiblesDB { get; private set; }
    public static IAPDatabase IAPDB { get; private set; }
	public static ShopDatabase ShopDB { get; private set; }
	public static PaintJobsDatabase PaintJobsDB { get; private set; }
	public static SkinsDatabase SkinsDB { get; private set; }
	public static LicensesDatabase LicensesDB { get; private set; }

    private Dictionary<string, BackedDatabase> _databases;
    private System.DateTime _timeLastPause;

    /// <summary>
    /// The handler is subscribed before the download is requested, so content raised during that
    /// request still reaches LoadDatabase.
    /// </summary>
    protected override void OnAwake()
    {
        UnityEngine.Object.DontDestroyOnLoad(gameObject);

        CreateDatabases();

        SystemEvents.DatabaseContentLoadedEvent += LoadDatabase;

        DatabaseDownloader.Instance.DownloadCachedDatabaseConfigs();

        base.OnAwake();
    }

    /// <summary>
    /// Registering the same configId a second time replaces the earlier database.
    /// </summary>
    public void RegisterDatabase(string configId, BackedDatabase database)
    {
        _databases[configId] = database;
    }

    void CreateDatabases()
    {
        // A fresh dictionary is made on every call, so any database registered before this point
        // is forgotten.
        _databases = new Dictionary<string, BackedDatabase>();

        KeyValuesDB = new KeyValuesDatabase();      
        StringsDB = new StringsDatabase();
        LootItemsDB = new LootItemsDatabase();
        LevelsDB = new LevelsDatabase();
        BikesDB = new BikesDatabase();
        PickupsDB = new PickupsDatabase();
        LocationsDB = new LocationsDatabase();
        MissionsDB = new MissionsDatabase();
        StuntsDB = new StuntsDatabase();
        PowerupsDB = new PowerupsDatabase();
        ActionPropsDB = new ActionPropsDatabase();
        CollectiblesDB = new CollectiblesDatabase();
        IAPDB = new IAPDatabase();
		ShopDB = new ShopDatabase();
		PaintJobsDB = new PaintJobsDatabase();
		SkinsDB = new SkinsDatabase();
		LicensesDB = new LicensesDatabase();
        
        // We must load Key/Values first because of the way the system is initialized
        SystemEvents.OnKeyValuesDatabaseCreation();
    }

    private void LoadDatabase(DatabaseContent databaseContent)
    {
        string configId = databaseContent.ConfigId;

        // Content whose id has no registered database is only logged. The loaded event fires only
        // after Load has run for a known id.
        if (_databases.ContainsKey(configId))
        {
            _databases[configId].Load(databaseContent);
            SystemEvents.OnDatabaseLoadedEvent(configId);
        }
        else
        {
            Debug.LogWarning("Asked to load a database the game doesn't know about: " + configId);
        }
    }


	public void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			_timeLastPause = System.DateTime.UtcNow;
		}
		else if (!pause)
		{
			// Refreshes only when the pause lasted more than 10 seconds. A 5-second pause doesn't
			// refresh, but a 12-second one does. If no pause was ever recorded, _timeLastPause is
			// DateTime.MinValue, so the gap is huge and the configs are downloaded.
			if ((System.DateTime.UtcNow - _timeLastPause).TotalSeconds > 10d)
			{
				DatabaseDownloader.Instance.DownloadCachedDatabaseConfigs();
			}
		}
	}
}
