// Stand-in for the Everyplay video recording SDK. There is no recorder or video hub here: it keeps
// whether it records and the last video's metadata, and prints what it is asked to do.
using System;
using System.Collections.Generic;

public class Everyplay
{
	public static readonly Everyplay SharedInstance = new Everyplay();

	private readonly Dictionary<string, object> _metadata = new Dictionary<string, object>();

	public bool IsRecording { get; private set; }

	public void StartRecording()
	{
		IsRecording = true;
		_metadata.Clear();
	}

	public void StopRecording()
	{
		IsRecording = false;
		Console.WriteLine("Everyplay: recorded a video " + string.Join(", ", _metadata));
	}

	public void SetMetadata(string key, object value)
	{
		_metadata[key] = value;
	}

	public void ShowWithPath(string path)
	{
		Console.WriteLine("Everyplay: no video hub here for " + path);
	}
}
