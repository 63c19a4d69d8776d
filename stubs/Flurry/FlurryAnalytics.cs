// Stand-in for the Flurry analytics plug-in (Prime31). There is no analytics server here: an
// event is printed.
using System;

public static class FlurryAnalytics
{
	public static void logEvent(string eventName)
	{
		Console.WriteLine("Flurry: " + eventName);
	}
}
