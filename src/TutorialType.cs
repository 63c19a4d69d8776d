/// <summary>
/// The tutorials shown once each; a name forms its saved flag and text keys.
/// </summary>
public enum TutorialType
{
	firstGame,
	firstLobby,
	firstCanPowerup,
	firstOverdrivePowerup,
	firstSpringPowerup,
	slamming
}
