using System;
using System.Collections.Generic;

/// <summary>
/// The game's side of Facebook: the session, the player's and their friends' info, invites and
/// challenges. The rest of the game hears of it through the static events.
/// </summary>
public class GameFacebookManager : AutoSingleton<GameFacebookManager>
{
	public static event Action OnUserLogout;
	public static event Action OnUserInfoLoaded;
	public static event Action<List<User>> OnFriendsLoaded;
	public static event Action<string> OnRetrieveFriendsFailed;

	private bool _loggingIn;
	private Dictionary<string, User> _users = new Dictionary<string, User>();

	public bool IsLoggedIn()
	{
		return FacebookClient.IsSessionOpen;
	}

	public bool IsLoggingIn()
	{
		return _loggingIn;
	}

	public string GetUserID()
	{
		return FacebookClient.UserId;
	}

	/// <summary>
	/// A new session fetches the player's info and their friends.
	/// </summary>
	public void Login(Action onLogin)
	{
		_loggingIn = true;
		FacebookClient.Login(delegate(bool success)
		{
			_loggingIn = false;
			if (success)
			{
				RetrieveUser(GetUserID());
				AutoSingleton<FriendsManager>.Instance.RetrieveFacebookFriends();
				onLogin();
			}
		});
	}

	public void Logout()
	{
		FacebookClient.Logout();
		if (OnUserLogout != null)
		{
			OnUserLogout();
		}
	}

	/// <summary>
	/// The name of a user whose info was loaded; empty for anyone else.
	/// </summary>
	public string PlayerAlias(string id)
	{
		User user;
		return _users.TryGetValue(id, out user) ? user._alias : string.Empty;
	}

	public void RetrieveUser(string id)
	{
		FacebookFriend info = FacebookClient.GetUser(id);
		if (info != null)
		{
			_users[id] = ToUser(info);
			if (OnUserInfoLoaded != null)
			{
				OnUserInfoLoaded();
			}
		}
	}

	public void RetrieveFriends()
	{
		FacebookClient.GetFriends(delegate(List<FacebookFriend> friends)
		{
			List<User> users = friends.ConvertAll(ToUser);
			if (OnFriendsLoaded != null)
			{
				OnFriendsLoaded(users);
			}
		}, delegate(string error)
		{
			if (OnRetrieveFriendsFailed != null)
			{
				OnRetrieveFriendsFailed(error);
			}
		});
	}

	/// <summary>
	/// The friends the request reached are kept as pending invitations before the caller hears
	/// of them.
	/// </summary>
	public void InviteFriends(Action<List<string>> onCompletion, string ids)
	{
		FacebookClient.SendAppRequest("txt_friendsInvite".Localize(), ids, delegate(List<string> sent)
		{
			AutoSingleton<FriendsInviteManager>.Instance.AddPendingInvitations(sent);
			if (onCompletion != null)
			{
				onCompletion(sent);
			}
		});
	}

	public void ChallengeFriend(string friendId, string message)
	{
		FacebookClient.SendAppRequest(message, friendId, null);
	}

	private static User ToUser(FacebookFriend info)
	{
		return new User(info.Id, info.Name, info.Name, info.Installed);
	}
}
