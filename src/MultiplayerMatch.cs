/// <summary>
/// A match of the lobby against a friend or a random opponent.
/// </summary>
public class MultiplayerMatch
{
}
