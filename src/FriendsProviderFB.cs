/*
 * Facebook friend source that asks GameFacebookManager for the friend list at most once an hour
 * and otherwise replays the cached list. Response handlers are subscribed just before each request
 * and removed on success or failure. A successful load cleans names, clears backend leaderboard
 * scores and notifies subscribers, while logout empties the cache.
 */
using System;
using System.Collections.Generic;

public class FriendsProviderFB : FriendsProvider {
	
	private DateTime _friendsTimestamp;
	
	public override void Register()
	{
		GameFacebookManager.OnUserLogout += OnLogout;
	}

	private void OnLogout()
	{
		if(_friends != null)
		{
			_friends.Clear();	
			// MinValue makes the next RetrieveFriends refresh, even though the emptied list is not
			// null.
			_friendsTimestamp = DateTime.MinValue;
			AutoSingleton<LeaderboardsManager>.Instance.ClearBackendScores();
		}
	}

	public override void RetrieveFriends()
	{
		TimeSpan sinceDownload = DateTime.Now - _friendsTimestamp;
		// For example, a list loaded 59 minutes ago is reused; at 60 minutes or more, or with no
		// list yet, a new download starts.
		bool needRefresh = _friends == null || sinceDownload.TotalHours >= 1; 
		if(needRefresh)
		{
			RegisterRetrieveFacebookFriends();
			AutoSingleton<GameFacebookManager>.Instance.RetrieveFriends();
		}
		else
		{
			SilentDebug.Log("Facebook friends list doesn't have to be refreshed yet.");
			// A cached list is handed on as it is: its timestamp and the backend scores stay.
			OnFriendsDownloaded();
		}
	}

	public void RegisterRetrieveFacebookFriends()
	{
		GameFacebookManager.OnFriendsLoaded += OnRetrieveFacebookFriends;
		GameFacebookManager.OnRetrieveFriendsFailed += OnRetrieveFriendsFacebookFailed;
	}
	
	public void UnregisterRetrieveFacebookFriends()
	{
		GameFacebookManager.OnFriendsLoaded -= OnRetrieveFacebookFriends;
		GameFacebookManager.OnRetrieveFriendsFailed -= OnRetrieveFriendsFacebookFailed;
	}

	protected override SocialPlatform GetSocialPlatform()
	{
	    return SocialPlatform.facebook;
	}

	public void OnRetrieveFacebookFriends(List<User> users)
	{
		SilentDebug.Log("=== Facebook Retrieve friends success");
		UnregisterRetrieveFacebookFriends();
		
		_friendsTimestamp = DateTime.Now;
		_friends = users;
		
		foreach(User user in _friends)
		{
			user._alias = StringUtil.Cleanup(user._alias);
			user._displayName = StringUtil.Cleanup(user._displayName);
		}
		
		// Scores are cleared after the new list is stored and before subscribers hear of it.
		AutoSingleton<LeaderboardsManager>.Instance.ClearBackendScores();
		OnFriendsDownloaded();
	}
	
	public void OnRetrieveFriendsFacebookFailed(string error)
	{
		SilentDebug.LogWarning("=== Retrieve friends failed: " + error);
		UnregisterRetrieveFacebookFriends();
		OnFriendsDownloadFailed();
	}

	public override void ChallengeFriend(LeaderboardType leaderboardType, string friendId, string message)
	{
		string localUserId = AutoSingleton<SocialManager>.Instance.GetFacebookID();
		List<LeaderboardScore> scores = AutoSingleton<LeaderboardsManager>.Instance.GetBackendScores(leaderboardType);
		// Only a local player who has a score in that leaderboard's backend scores sends the
		// challenge; otherwise nothing happens and no callback runs.
		if(localUserId != string.Empty && scores != null)
		{
			LeaderboardScore localScore = scores.Find(s => s._userId == localUserId);
			if(localScore != null)
			{
				AutoSingleton<GameFacebookManager>.Instance.ChallengeFriend(friendId, message);
			}
		}
	}

	public override void InviteFriends(Action<List<string>> onCompletion, List<string> userIds, string source, bool selectAllClicked)
	{
		// Ids are joined with commas, so a and b give "a,b", and an empty list sends an empty
		// string.
		string ids = string.Empty;
		foreach(string id in userIds)
		{
			if(ids != string.Empty)
			{
				ids += ",";
			}
			ids += id;
		}
		AutoSingleton<GameFacebookManager>.Instance.InviteFriends(onCompletion, ids);
	}
}
