using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A recorded ride: for each recorded part (by its path in the bike), its frames at Rate samples
/// a second, and the events at the frames they happened at.
/// </summary>
public class Replay
{
	private const int SamplesPerSecond = 10;

	private Dictionary<string, List<ReplayFrame>> _samples = new Dictionary<string, List<ReplayFrame>>();
	private List<ReplayEvent> _events = new List<ReplayEvent>();
	private int _version = Database.KeyValuesDB.Get(MULTIPLAYER.REPLAY_VERSION, 1);

	/// <summary>
	/// A replay as ToJsonData wrote it; null when data is not one.
	/// </summary>
	public static Replay FromJsonData(Hashtable data)
	{
		if (data == null)
		{
			return null;
		}
		Replay replay = new Replay();
		replay._version = JsonUtil.ExtractInt(data, "Version");
		Hashtable samples = JsonUtil.ExtractHashtable(data, "Samples", new Hashtable());
		foreach (string path in samples.Keys)
		{
			foreach (ArrayList frame in (ArrayList)samples[path])
			{
				replay.AddSample(path, new ReplayFrame(new Vector2(Convert.ToSingle(frame[0]), Convert.ToSingle(frame[1])), Convert.ToSingle(frame[2])));
			}
		}
		foreach (ArrayList each in JsonUtil.ExtractArrayList(data, "Events", new ArrayList()))
		{
			replay._events.Add(new ReplayEvent(Convert.ToInt32(each[0]), EnumUtil.Parse((string)each[1], ReplayEvent.Type.crash)));
		}
		return replay;
	}

	/// <summary>
	/// {"Version", "Samples": {path: [[x, y, angle], ...]}, "Events": [[frame, type], ...]}.
	/// </summary>
	public Hashtable ToJsonData()
	{
		Hashtable samples = new Hashtable();
		foreach (KeyValuePair<string, List<ReplayFrame>> part in _samples)
		{
			samples[part.Key] = part.Value.ConvertAll(f => new float[] { f.Position().x, f.Position().y, f.Angle() });
		}
		Hashtable data = new Hashtable();
		data["Version"] = _version;
		data["Samples"] = samples;
		data["Events"] = _events.ConvertAll(e => new object[] { e.Frame(), e.EventType().ToString() });
		return data;
	}

	/// <summary>
	/// The replay format it was recorded in (MULTIPLAYER_REPLAY_VERSION).
	/// </summary>
	public int Version()
	{
		return _version;
	}

	public int Rate()
	{
		return SamplesPerSecond;
	}

	public void AddSample(string path, ReplayFrame frame)
	{
		if (!_samples.ContainsKey(path))
		{
			_samples[path] = new List<ReplayFrame>();
		}
		_samples[path].Add(frame);
	}

	public void AddEvent(ReplayEvent.Type type)
	{
		_events.Add(new ReplayEvent(GetLength(), type));
	}

	public Dictionary<string, List<ReplayFrame>> GetSamples()
	{
		return _samples;
	}

	public List<ReplayEvent> GetEvents()
	{
		return _events;
	}

	/// <summary>
	/// The number of frames, the fewest any part has.
	/// </summary>
	public int GetLength()
	{
		int length = int.MaxValue;
		foreach (List<ReplayFrame> frames in _samples.Values)
		{
			length = System.Math.Min(length, frames.Count);
		}
		return length == int.MaxValue ? 0 : length;
	}
}
