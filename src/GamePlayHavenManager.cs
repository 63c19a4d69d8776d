/// <summary>
/// Asks PlayHaven for the offers that the game shows at some of its moments.
/// </summary>
public class GamePlayHavenManager : AutoSingleton<GamePlayHavenManager>
{
	public void OnMainMenu()
	{
		PlayHaven.PlayHavenManager.instance.ContentRequest("main_menu", PlayHaven.PlayHavenManager.instance.defaultShowsOverlayImmediately);
	}

	public void OnDeclineIAP()
	{
		PlayHaven.PlayHavenManager.instance.ContentRequest("iap_declined", PlayHaven.PlayHavenManager.instance.defaultShowsOverlayImmediately);
	}
}
