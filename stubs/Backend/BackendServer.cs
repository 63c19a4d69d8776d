// Stand-in for the game's backend server, in the same process, keeping its state in memory (and
// its cloud profiles in a file too, see BackendServerCloud.cs).
// Requests and answers are the JSON texts the game's client classes send and read.
// Its config snapshot starts with the files of backend/configs/ in the working folder, if any:
// <ConfigId>.txt holds that config's table, as a try or a test puts it there.
using System.Collections;
using System.Collections.Generic;
using System.IO;

public partial class BackendServer
{
	private const string ConfigsFolder = "backend/configs";

	private static BackendServer _instance;

	private readonly SortedDictionary<string, string> _configs = new SortedDictionary<string, string>();

	public static BackendServer Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new BackendServer();
			}
			return _instance;
		}
	}

	private BackendServer()
	{
		if (Directory.Exists(ConfigsFolder))
		{
			foreach (string file in Directory.GetFiles(ConfigsFolder, "*.txt"))
			{
				_configs[Path.GetFileNameWithoutExtension(file)] = File.ReadAllText(file);
			}
		}
	}

	// A fresh server, as after a restart of the backend: state in memory is gone.
	public static void Restart()
	{
		_instance = null;
	}

	// GET /config/snapshot: every config the server holds, as {"Configs": [{"ConfigId", "ConfigData"}]}.
	public string GetConfigSnapshot()
	{
		ArrayList configs = new ArrayList();
		foreach (KeyValuePair<string, string> config in _configs)
		{
			Hashtable entry = new Hashtable();
			entry["ConfigId"] = config.Key;
			entry["ConfigData"] = config.Value;
			configs.Add(entry);
		}
		Hashtable snapshot = new Hashtable();
		snapshot["Configs"] = configs;
		return snapshot.toJson();
	}
}
