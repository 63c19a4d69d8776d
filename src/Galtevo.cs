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

	/// <summary>
	/// outcome: win, lost, draw, or scorePending while the opponent has yet to play.
	/// </summary>
	public void LogMultiplayerRaceOutcome(string outcome)
	{
		LogFlurryEvent("multiplayerRaceOutcome", new Dictionary<string, string> { { "outcome", outcome } });
	}

	public void LogMultiplayerRaceRetry(string price)
	{
		LogFlurryEvent("multiplayerRaceRetry", new Dictionary<string, string> { { "price", price } });
	}
}
