/// <summary>
/// Names of the achievements, stored by name in the completed list.
/// </summary>
public enum AchievementType
{
	meaningOfLife,
	starsSingleJump,
	consecutiveLandings,
	crashDistance,
	score,
	stuntsCount,
	runs,
	level5,
	randomGame,
	winMultiplayerGameAfterCrash,
	multiplayerVictory
}
