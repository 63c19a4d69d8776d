public enum AchievementType
{
	meaningOfLife,
	starsSingleJump,
	consecutiveLandings,
	crashDistance,
	score,
	stuntsCount,
	runs,
	level5
}
