// Stand-in for the Facebook SDK's calls, with no network: Login signs the player in at once as a
// local user; the player's friends are read from facebook_friends.txt in the working folder, one
// a line, "id<TAB>name<TAB>1" for a friend who has the game and "...<TAB>0" for one who has not,
// as a try or a test fills it. App requests reach only the ids that are the player's friends.
using System;
using System.Collections.Generic;
using System.IO;

public static class FacebookClient
{
	public const string FriendsFile = "facebook_friends.txt";
	public const string LocalUserId = "100000";

	public static bool IsSessionOpen { get; private set; }

	public static string UserId
	{
		get { return IsSessionOpen ? LocalUserId : string.Empty; }
	}

	public static void Login(Action<bool> onCompletion)
	{
		IsSessionOpen = true;
		FacebookManager.OnSessionOpened();
		onCompletion(true);
	}

	public static void Logout()
	{
		IsSessionOpen = false;
	}

	public static void GetFriends(Action<List<FacebookFriend>> onSuccess, Action<string> onFailure)
	{
		if (!IsSessionOpen)
		{
			onFailure("no open session");
			return;
		}
		onSuccess(ReadFriends());
	}

	// The player or one of their friends; null for an id the player can't see.
	public static FacebookFriend GetUser(string id)
	{
		if (!IsSessionOpen)
		{
			return null;
		}
		if (id == LocalUserId)
		{
			return new FacebookFriend(LocalUserId, Environment.UserName, true);
		}
		return ReadFriends().Find(f => f.Id == id);
	}

	public static void SendAppRequest(string message, string ids, Action<List<string>> onCompletion)
	{
		List<string> sent = new List<string>();
		if (IsSessionOpen)
		{
			List<FacebookFriend> friends = ReadFriends();
			foreach (string id in ids.Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				if (friends.Exists(f => f.Id == id) && !sent.Contains(id))
				{
					sent.Add(id);
				}
			}
		}
		if (onCompletion != null)
		{
			onCompletion(sent);
		}
	}

	private static List<FacebookFriend> ReadFriends()
	{
		List<FacebookFriend> friends = new List<FacebookFriend>();
		if (File.Exists(FriendsFile))
		{
			foreach (string line in File.ReadAllLines(FriendsFile))
			{
				string[] cells = line.Split('\t');
				if (cells.Length >= 3)
				{
					friends.Add(new FacebookFriend(cells[0], cells[1], cells[2].Trim() == "1"));
				}
			}
		}
		return friends;
	}
}
