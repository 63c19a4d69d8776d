/// <summary>
/// Game modes: single-player or one of three kinds of multiplayer match.
/// </summary>
public enum GameMode
{
	single,
	multiplayerFriend,
	multiplayerRandom,
	multiplayerRematch
}
