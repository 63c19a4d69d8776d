public enum AchievementType
{
	meaningOfLife,
	starsSingleJump,
	consecutiveLandings,
	level5
}
