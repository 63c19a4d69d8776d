using System.Collections.Generic;

/// <summary>
/// The game's analytics of the run: events go to the analytics service.
/// </summary>
public class Galtevo : AutoSingleton<Galtevo>
{
	public void LogFlurryEvent(string eventName, Dictionary<string, string> parameters = null)
	{
		FlurryAnalytics.logEvent(eventName, parameters);
	}
}
