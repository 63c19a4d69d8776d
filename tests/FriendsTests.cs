/*
 * Drives the friends and invitation managers end to end against a friend list file, which stands
 * in for the Facebook friends and is read at sign-in. Each test writes that file, boots the game,
 * signs in and checks which friends are listed with or without the app. Invitations are recorded
 * per friend id and turn from pending to accepted once that friend shows up with the app at a
 * later sign-in. A friend list stays cached until an hour passes or the player signs out, so a
 * test that changes the file must sign out and back in to see the change.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

public class FriendsTests : GameTest
{
	private static FriendsManager Friends
	{
		get { return AutoSingleton<FriendsManager>.Instance; }
	}

	private static FriendsInviteManager Invites
	{
		get { return AutoSingleton<FriendsInviteManager>.Instance; }
	}

	/// <summary>
	/// Each line holds a friend as tab-separated id, name and app flag; "1" puts the friend among
	/// those with the app and "0" among those without it.
	/// </summary>
	private static void PutFriends(params string[] lines)
	{
		File.WriteAllLines(FacebookClient.FriendsFile, lines);
	}

	private static List<string> Names(List<User> users)
	{
		return users.ConvertAll(u => u._displayName);
	}

	[Fact]
	public void SignedInFriendsAreListedInvitedAcceptedAndGoneOnSignOut()
	{
		// Bob's name carries a leading space, a trailing control character and a trailing space,
		// and the next assertions expect it back as plain "Bob".
		PutFriends("1\tAnn\t1", "2\t Bob\u0001 \t1", "3\tCid\t0");
		Boot();
		AutoSingleton<GameFacebookManager>.Instance.Login(() => { });

		Assert.Equal(new[] { "Ann", "Bob" }, Names(Friends.FriendsWithApp(SocialPlatform.facebook)));
		Assert.Equal(new[] { "Cid" }, Names(Friends.FriendsWithoutApp(SocialPlatform.facebook)));

		List<string> invited = null;
		// The callback receives the ids that were actually invited. The following assertion shows
		// an invited friend leaves the non-invited list.
		Friends.InviteFriends(SocialPlatform.facebook, ids => invited = ids, "3");
		Assert.Equal(new[] { "3" }, invited);
		Assert.Empty(Friends.NonInvitedFriendsWithoutApp(SocialPlatform.facebook));

		// Cid gets the game; after a restart and a new sign-in the invitation is accepted.
		PutFriends("1\tAnn\t1", "2\tBob\t1", "3\tCid\t1");
		Boot();
		// The invite is still pending after the restart and is only matched against the new list
		// once sign-in fetches it.
		Assert.Equal(1, Invites.GetPendingInviteCount());
		AutoSingleton<GameFacebookManager>.Instance.Login(() => { });
		Assert.Equal(0, Invites.GetPendingInviteCount());
		Assert.Equal(1, Invites.GetAcceptedInviteCount());

		AutoSingleton<SocialManager>.Instance.Logout(SocialPlatform.facebook);
		Assert.False(AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.facebook));
		// Signing out clears the cached friends, so nothing is listed for the platform.
		Assert.Empty(Friends.Friends(SocialPlatform.facebook));
	}

	[Fact]
	public void FriendsWithAppMergesEveryPlatformAndAnUnknownPlatformGivesNone()
	{
		PutFriends("1\tAnn\t1", "2\tBob\t0");
		Boot();
		// Before sign-in the merged list is empty rather than null, while a platform with no
		// friends source at all gives null.
		Assert.Empty(Friends.FriendsWithApp(SocialPlatform.all));
		Assert.Null(Friends.FriendsWithApp(SocialPlatform.gameCenter));

		AutoSingleton<GameFacebookManager>.Instance.Login(() => { });
		Assert.Equal(new[] { "Ann" }, Names(Friends.FriendsWithApp(SocialPlatform.all)));
	}

	[Fact]
	public void FriendsAreFetchedAgainOnlyAfterAnHourOrASignOut()
	{
		PutFriends("1\tAnn\t1");
		Boot();
		AutoSingleton<GameFacebookManager>.Instance.Login(() => { });
		List<SocialPlatform> heard = new List<SocialPlatform>();
		Friends.RegisterSucceedCallback((platform, users) => heard.Add(platform));

		PutFriends("1\tAnn\t1", "2\tBob\t1");
		// The file now holds Bob, but the fetch inside the hour still reports success to callbacks
		// and keeps the cached list.
		Friends.RetrieveFacebookFriends();
		Assert.Equal(new[] { SocialPlatform.facebook }, heard);
		Assert.Equal(new[] { "Ann" }, Names(Friends.Friends(SocialPlatform.facebook)));

		AutoSingleton<SocialManager>.Instance.Logout(SocialPlatform.facebook);
		AutoSingleton<GameFacebookManager>.Instance.Login(() => { });
		Assert.Equal(new[] { "Ann", "Bob" }, Names(Friends.Friends(SocialPlatform.facebook)));
	}

	[Fact]
	public void InvitationsKeepTheirFirstStateAndAcceptanceNeverReverts()
	{
		PutFriends("1\tAnn\t1", "2\tBob\t0");
		Boot();
		// The duplicate "2" is recorded once, so four ids give three pending invitations.
		Invites.AddPendingInvitations(new List<string> { "1", "2", "2", "9" });
		Assert.Equal(3, Invites.GetPendingInviteCount());

		AutoSingleton<GameFacebookManager>.Instance.Login(() => { });
		// At sign-in Ann has the app, so her invitation leaves the pending list; Bob lacks the app
		// and "9" is no friend, so both stay pending.
		Assert.Equal(new[] { "2", "9" }, Invites.GetPendingInvitations().ConvertAll(i => i.FriendId));

		// Ann is invited again and then loses the game: she stays accepted.
		Invites.AddPendingInvitations("1");
		PutFriends("1\tAnn\t0", "2\tBob\t0");
		Boot();
		AutoSingleton<GameFacebookManager>.Instance.Login(() => { });
		Assert.Equal(1, Invites.GetAcceptedInviteCount());

		// An invite to someone who is not a friend reaches nobody and records nothing.
		Friends.CancelInvitation("9");
		// The callback may be null, and an id missing from the friend list is neither invited nor
		// recorded.
		Friends.InviteFriends(SocialPlatform.facebook, null, "7");
		Assert.False(Invites.IsFriendInvited("7"));
		Assert.False(Invites.IsFriendInvited("9"));
	}
}
