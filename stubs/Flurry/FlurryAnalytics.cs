// Stand-in for the Flurry analytics plug-in (Prime31). There is no analytics server here: an
// event is printed.
using System;
using System.Collections.Generic;

public static class FlurryAnalytics
{
	public static void logEvent(string eventName)
	{
		Console.WriteLine("Flurry: " + eventName);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters)
	{
		Console.WriteLine("Flurry: " + eventName + (parameters == null ? string.Empty : " " + string.Join(", ", parameters)));
	}
}
