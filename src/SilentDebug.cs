using System.Diagnostics;

/// <summary>
/// Log lines that only development builds print.
/// </summary>
public static class SilentDebug
{
	[Conditional("DEBUG")]
	public static void Log(object message)
	{
		UnityEngine.Debug.Log(message);
	}

	[Conditional("DEBUG")]
	public static void LogWarning(object message)
	{
		UnityEngine.Debug.LogWarning(message);
	}
}
