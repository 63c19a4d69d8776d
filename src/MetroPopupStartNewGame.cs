/// <summary>
/// The choice of a new match: against a friend, picked in the friends popup, or a random opponent.
/// </summary>
public class MetroPopupStartNewGame : MetroPopupPage
{
	protected override void OnStart()
	{
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		Add(layout);
		MetroButton friend = MetroButton.Create("txt_lobbyFriendsGame");
		friend.OnButtonClicked += () =>
		{
			// Replace puts the friend list where this popup was, so the single Pop in
			// StartGameWithFriend removes it and leaves the menu below.
			AutoSingleton<MetroMenuStack>.Instance.Replace(MetroMenuPage.Create<MetroPopupFriendSelection>().Setup(StartGameWithFriend), MetroAnimation.popup);
		};
		layout.Add(friend);
		MetroButton random = MetroButton.Create("txt_lobbyRandomGame");
		random.OnButtonClicked += () =>
		{
			// This popup is popped first; then the join request goes out and the loading overlay
			// is pushed over the previous page.
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			AutoSingleton<BackendMatchupManager>.Instance.JoinRandomMatch();
			AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());
		};
		layout.Add(random);
		AddPopupCloseButton();
		base.OnStart();
	}

	private static void StartGameWithFriend(User user)
	{
		AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
		MetroMenuSelectBike page = MetroMenuPage.Create<MetroMenuSelectBike>();
		// The bike selection page receives the chosen user along with the multiplayerFriend mode.
		page.Setup(GameMode.multiplayerFriend, user);
		AutoSingleton<MetroMenuStack>.Instance.Push(page, MetroAnimation.fade);
	}
}
