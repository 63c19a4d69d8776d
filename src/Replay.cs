using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A recorded ride: for each recorded part (by its path in the bike), its frames at Rate samples
/// a second, and the events at the frames they happened at.
/// </summary>
public class Replay
{
	private const int SamplesPerSecond = 10;

	private Dictionary<string, List<ReplayFrame>> _samples = new Dictionary<string, List<ReplayFrame>>();
	private List<ReplayEvent> _events = new List<ReplayEvent>();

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
