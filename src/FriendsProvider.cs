/*
 * Base for per-platform friend sources. A subclass fills the protected _friends cache and then
 * calls OnFriendsDownloaded or OnFriendsDownloadFailed, which raise the success or failure event
 * to subscribers added through the register methods. Lookups and the with-app and without-app
 * splits read the same cache, which stays null until a first download.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public abstract class FriendsProvider : MonoBehaviour {
	
	protected List<User> _friends;
	
	public abstract void Register();
	
	public abstract void RetrieveFriends();

	public abstract void ChallengeFriend(LeaderboardType leaderboardType, string friendId, string message);
	
	public void RegisterSucceedCallback(Action<SocialPlatform, List<User>> callback)
	{
		OnRetrieveFriendsCallback += callback;
	}

	public void UnregisterSucceedCallback(Action<SocialPlatform, List<User>> callback)
	{
		OnRetrieveFriendsCallback -= callback;
	}

	public void RegisterFailedCallback(Action<SocialPlatform> callback)
	{
		OnRetrieveFriendsFailedCallback += callback;
	}

	public void UnregisterFailedCallback(Action<SocialPlatform> callback)
	{
		OnRetrieveFriendsFailedCallback -= callback;
	}

	public event Action<SocialPlatform, List<User>> OnRetrieveFriendsCallback;
	
	public event Action<SocialPlatform> OnRetrieveFriendsFailedCallback;

	protected void OnFriendsDownloaded()
	{
		if(OnRetrieveFriendsCallback != null)
		{
			// Subscribers receive the cached list itself, together with the platform that the
			// subclass reports.
			OnRetrieveFriendsCallback(GetSocialPlatform(), _friends);
		}
	}

	protected void OnFriendsDownloadFailed()
	{
		if(OnRetrieveFriendsFailedCallback != null)
		{
			OnRetrieveFriendsFailedCallback(GetSocialPlatform());
		}
	}

	public List<User> Friends()
	{
		return _friends;
	}

	public string GetFriendsName(string id)
	{
		if(_friends != null)
		{
			// The first friend with a matching id wins; a null cache or no match gives an empty
			// string.
			User friend = _friends.Find(u => u._id == id);
			if(friend != null)
			{
				return friend._displayName;
			}
		}
		return string.Empty;
	}

	public User GetFriend(string id)
	{
		return _friends == null ? null : _friends.Find(u => u._id == id);
	}

	public List<User> FriendsWithApp()
	{
		// Null means no list yet; a loaded list with no such friends gives an empty new list.
		if(_friends == null)
		{
			return null;
		}
		
		List<User> users = new List<User>();
		foreach(User user in _friends)
		{
			if(user._hasApp)
			{
				users.Add(user);
			}
		}
		
		return users;
	}
	
	public List<User> FriendsWithoutApp()
	{
		if(_friends == null)
		{
			return null;
		}
		
		List<User> users = new List<User>();
		foreach(User user in _friends)
		{
			if(!user._hasApp)
			{
				users.Add(user);
			}
		}
		
		return users;
	}

	public abstract void InviteFriends(Action<List<string>> onCompletion, List<string> userIds, string source, bool selectAllClicked);

	protected abstract SocialPlatform GetSocialPlatform();
}
