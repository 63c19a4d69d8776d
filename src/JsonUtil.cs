using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Reads one field of a parsed JSON object. A missing object, a missing key or a value of another
/// kind gives def; with logIfMissing, a missing key is also logged.
/// </summary>
public static class JsonUtil
{
	public static string ExtractString(Hashtable data, string key, string def = null, bool logIfMissing = false)
	{
		object value = Extract(data, key, logIfMissing);
		return value is string ? (string)value : def;
	}

	public static int ExtractInt(Hashtable data, string key, int def = 0, bool logIfMissing = false)
	{
		object value = Extract(data, key, logIfMissing);
		return value is double || value is int ? Convert.ToInt32(value) : def;
	}

	public static float ExtractFloat(Hashtable data, string key, float def = 0f, bool logIfMissing = false)
	{
		object value = Extract(data, key, logIfMissing);
		return value is double || value is float || value is int ? Convert.ToSingle(value) : def;
	}

	public static Hashtable ExtractHashtable(Hashtable data, string key, Hashtable def = null, bool logIfMissing = false)
	{
		Hashtable value = Extract(data, key, logIfMissing) as Hashtable;
		return value ?? def;
	}

	public static ArrayList ExtractArrayList(Hashtable data, string key, ArrayList def = null, bool logIfMissing = false)
	{
		ArrayList value = Extract(data, key, logIfMissing) as ArrayList;
		return value ?? def;
	}

	private static object Extract(Hashtable data, string key, bool logIfMissing)
	{
		if (data == null || !data.ContainsKey(key))
		{
			if (logIfMissing)
			{
				Debug.LogWarning("JsonUtil: missing key " + key);
			}
			return null;
		}
		return data[key];
	}
}
