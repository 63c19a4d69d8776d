/// <summary>
/// PENDING while a player has a turn left to play in the round, OVER once both played theirs.
/// </summary>
public enum MatchupState
{
	PENDING,
	OVER
}
