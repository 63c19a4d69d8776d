/*
 * Routes friend-list, invite and challenge requests by social platform to FriendsProvider
 * components, and fans callback registration out to every registered provider. Only a Facebook
 * provider is registered. Query methods log and return null when a platform has no provider, and
 * the id searches return the first match across providers. Invites go through the chosen provider
 * with a wrapper that raises GameEvents.OnFriendsInvited first. The invite manager is created on
 * awake and is used to filter out friends who have already been invited.
 */
using System;
using System.Collections.Generic;

public class FriendsManager : AutoSingleton<FriendsManager> {
		
	/// <summary>
	/// One provider per platform, filled only in OnAwake.
	/// </summary>
	private Dictionary<SocialPlatform, FriendsProvider> _providers;

	protected override void OnAwake()
	{
		_providers = new Dictionary<SocialPlatform, FriendsProvider>();
		// Providers are registered before the invite manager is created, because callback
		// registration reaches only the providers present at the time of the call.
		RegisterProvider(SocialPlatform.facebook, gameObject.AddComponent<FriendsProviderFB>());
		DontDestroyOnLoad(gameObject);
		AutoSingleton<FriendsInviteManager>.Instance.Create();
	}

	private void RegisterProvider(SocialPlatform platform, FriendsProvider provider)
	{
		_providers[platform] = provider;
		provider.Register();
	}

	public void RegisterSucceedCallback(Action<SocialPlatform, List<User>> callback)
	{
		foreach(FriendsProvider provider in _providers.Values)
		{
			provider.RegisterSucceedCallback(callback);
		}
	}

	public void UnregisterSucceedCallback(Action<SocialPlatform, List<User>> callback)
	{
		foreach(FriendsProvider provider in _providers.Values)
		{
			provider.UnregisterSucceedCallback(callback);
		}
	}

	public void RegisterFailedCallback(Action<SocialPlatform> callback)
	{
		foreach(FriendsProvider provider in _providers.Values)
		{
			provider.RegisterFailedCallback(callback);
		}
	}

	public void UnregisterFailedCallback(Action<SocialPlatform> callback)
	{
		foreach(FriendsProvider provider in _providers.Values)
		{
			provider.UnregisterFailedCallback(callback);
		}
	}

	public void RetrieveFacebookFriends()
	{
		RetrieveFriends(SocialPlatform.facebook);
	}

	public void RetrieveGameCenterFriends()
	{
		RetrieveFriends(SocialPlatform.gameCenter);
	}

	public void RetrieveFriends(SocialPlatform platform)
	{
		// An unknown platform is only logged, and no failure callback fires.
		if(_providers.ContainsKey(platform))
		{
			_providers[platform].RetrieveFriends();
		}
		else
		{
			SilentDebug.Log("Social platform not found: " + platform);
		}
	}

	/// <summary>
	/// Returns the provider's own cached list, not a copy, so changes made by callers alter that
	/// cache.
	/// </summary>
	public List<User> Friends(SocialPlatform platform)
	{
		if(_providers.ContainsKey(platform))
		{
			return _providers[platform].Friends();
		}
		
		SilentDebug.Log("Social platform not found: " + platform);
		return null;
	}

	public string GetFriendsName(string id)
	{
		// The dictionary's enumeration order decides which provider wins. An empty string from a
		// provider means not found, so the search moves on.
		foreach(FriendsProvider provider in _providers.Values)
		{
			string name = provider.GetFriendsName(id);
			if(name != string.Empty)
			{
				return name;
			}
		}
		return string.Empty;
	}

	public User GetFriend(string id)
	{
		foreach(FriendsProvider provider in _providers.Values)
		{
			User user = provider.GetFriend(id);
			if(user != null)
			{
				return user;
			}
		}
		return null;
	}
	
	public void RetrieveUser(string fbId, string gcId)
	{
		// A null or empty fbId makes this call do nothing.
		if(!string.IsNullOrEmpty(fbId))
		{
			AutoSingleton<GameFacebookManager>.Instance.RetrieveUser(fbId);
		}
	}

	public List<User> FacebookFriendsWithApp()
	{
		return FriendsWithApp(SocialPlatform.facebook);
	}

	/// <summary>
	/// With all, results from every registered provider are merged into one list; providers with
	/// no friend list yet contribute nothing. A specific unregistered platform returns null.
	/// </summary>
	public List<User> FriendsWithApp(SocialPlatform platform)
	{
		if(platform == SocialPlatform.all)
		{
			List<User> friends = new List<User>();
			foreach(SocialPlatform eachPlatform in Enum.GetValues(typeof(SocialPlatform)))
			{
				if(_providers.ContainsKey(eachPlatform))
				{
					List<User> users = _providers[eachPlatform].FriendsWithApp();
					if(users != null)
					{
						friends.AddRange(users);
					}
				}
			}
			return friends;
		}

		if(_providers.ContainsKey(platform))
		{
			return _providers[platform].FriendsWithApp();
		}
		
		SilentDebug.Log("Social platform not found: " + platform);
		return null;
	}

	public List<User> FriendsWithoutApp(SocialPlatform platform)
	{
		if(_providers.ContainsKey(platform))
		{
			return _providers[platform].FriendsWithoutApp();
		}
		
		SilentDebug.Log("Social platform not found: " + platform);
		return null;
	}
	
	public List<User> NonInvitedFriendsWithoutApp(SocialPlatform platform)
	{
		List<User> users = FriendsWithoutApp(platform);
		if(users != null)
		{
			FriendsInviteManager invites = AutoSingleton<FriendsInviteManager>.Instance;
			// FriendsWithoutApp builds a fresh list, so removing invited friends here leaves the
			// provider's cache intact.
			users.RemoveAll(u => invites.IsFriendInvited(u._id));
			return users;
		}
		return null;
	}

	public List<User> FacebookFriendsWithoutApp()
	{
		return FriendsWithoutApp(SocialPlatform.facebook);
	}

	public void ChallengeFriend(LeaderboardType leaderboardType, string friendId, SocialPlatform friendPlatform)
	{
		if(_providers.ContainsKey(friendPlatform))
		{
			string msg = "txt_challengeFriendMsg".Localize(); 
			_providers[friendPlatform].ChallengeFriend(leaderboardType, friendId, msg);
		}
		else
		{
			SilentDebug.Log("Social platform not found: " + friendPlatform);
		}
	}

	public void InviteFriends(SocialPlatform platform, Action<List<string>> onCompletion, string userId)
	{
		InviteFriends(platform, onCompletion, new List<string>{ userId }, false);
	}
	
	public void InviteFriends(SocialPlatform platform, Action<List<string>> onCompletion, List<string> userIds, bool selectAllClicked)
	{
		if(_providers.ContainsKey(platform))
		{
			// The caller's callback is copied to a local first, so that the wrapper assigned to
			// onCompletion does not call itself.
			Action<List<string>> continuation = onCompletion;
			onCompletion = delegate (List<string> invitedIds) {
				// Raised before the caller's callback, which may be null.
				GameEvents.OnFriendsInvited();
				if(continuation != null)
				{
					continuation(invitedIds);
				}
			};
			
			// A loaded level named "game" in any letter case, such as "Game", gives "GameScene";
			// every other level gives "Menu".
			string source = UnityEngine.Application.loadedLevelName.ToLower() == "game" ? "GameScene" : "Menu";
			_providers[platform].InviteFriends(onCompletion, userIds, source, selectAllClicked);
		}
		else
		{
			SilentDebug.Log("Social platform not found: " + platform);
		}
	}

	public void CancelInvitation(string userId)
	{
		AutoSingleton<FriendsInviteManager>.Instance.CancelInvitation(userId);
	}
}
