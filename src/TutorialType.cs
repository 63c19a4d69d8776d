public enum TutorialType
{
	firstGame,
	firstLobby
}
