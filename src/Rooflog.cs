/// <summary>
/// The game's analytics: events go to the analytics service.
/// </summary>
public class Rooflog : AutoSingleton<Rooflog>
{
	public void LogFlurryEvent(string eventName)
	{
		FlurryAnalytics.logEvent(eventName);
	}
}
