public enum AchievementType
{
	meaningOfLife,
	starsSingleJump,
	consecutiveLandings
}
