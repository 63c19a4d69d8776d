/*
 * Persistent singleton that fetches the backend config snapshot. It raises one content-loaded
 * event per config, tagged with its id, the current game version and its raw data. Database then
 * routes each event to the matching database.
 */
using System;

public class DatabaseDownloader : AutoSingleton<DatabaseDownloader>
{
    protected override void OnAwake()
    {
        UnityEngine.Object.DontDestroyOnLoad(gameObject);

        base.OnAwake();
    }

    /// <summary>
    /// Downloads the cached database configs.
    /// </summary>
    public void DownloadCachedDatabaseConfigs()
    {
        BackendConfigApiClient.Instance.GetConfigSnapshot(snapshot =>
        {
            foreach (var config in snapshot.Configs)
            {
                var configId = config.ConfigId;
                var databaseContent = new DatabaseContent(configId, GameVersion.VERSION, config.ConfigData);

                SystemEvents.OnDatabaseContentLoadedEvent(databaseContent);
            }
        }, null);
    }
}
