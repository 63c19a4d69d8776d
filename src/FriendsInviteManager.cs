/*
 * Keeps a record of invited friends, keyed by friend id, and stores it as JSON in preferences
 * under "Invitations". The record is loaded on awake and grows through AddPendingInvitations. It
 * is also updated whenever FriendsManager reports a loaded friend list, at which point an invited
 * friend who now has the app is marked accepted. Both of those paths write the record back, and
 * the count and list queries read only the in-memory dictionary.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendsInviteManager : AutoSingleton<FriendsInviteManager> {

	/// <summary>
	/// Friend id to invitation, one entry per friend, shared by the queries and by the save and
	/// load code.
	/// </summary>
	private Dictionary<string, Invitation> _invitations;

	protected override void OnAwake()
	{
		_invitations = new Dictionary<string, Invitation>();
		DontDestroyOnLoad(gameObject);
		LoadInvites();
	}

	private void OnEnable()
	{
		// Friend lists come through OnFriendsLoaded from every provider that FriendsManager has
		// registered at the moment of this call.
		BackendCloudEvents.GameLoadedFromCloudEvent += OnGameLoadedFromCloud;
		AutoSingleton<FriendsManager>.Instance.RegisterSucceedCallback(OnFriendsLoaded);
	}

	private void OnDisable()
	{
		BackendCloudEvents.GameLoadedFromCloudEvent -= OnGameLoadedFromCloud;
		// Unregisters only when IsCreated reports true, so no FriendsManager instance is asked for
		// otherwise.
		if(AutoSingleton<FriendsManager>.IsCreated())
		{
			AutoSingleton<FriendsManager>.Instance.UnregisterSucceedCallback(OnFriendsLoaded);
		}
	}
	
	private void OnGameLoadedFromCloud()
	{
		Destroy();
	}

	private void OnFriendsLoaded(SocialPlatform platform, List<User> friends)
	{
		UpdateInvitations(friends);
	}

	public bool IsFriendInvited(string friendId)
	{
		return _invitations.ContainsKey(friendId);
	}

	public void AddPendingInvitations(string friendId)
	{
		AddPendingInvitations(new List<string>{friendId});
	}

	public void AddPendingInvitations(List<string> friendsIds)
	{
		if(friendsIds != null && friendsIds.Count > 0)
		{
			foreach(string friendId in friendsIds)
			{
				// A friend already in the record is skipped, so a repeat invite keeps its accepted
				// flag and first timestamp.
				if(!_invitations.ContainsKey(friendId))
				{
					SilentDebug.Log("adding a pending invite: " + friendId);
					_invitations[friendId] = new Invitation(friendId,false, DateTime.Now);
				}
			}
			// Saves whenever the list is non-empty, even if every id was already present; null or
			// empty input writes nothing.
			SaveInvites();
		}
	}

	private void UpdateInvitations(List<User> friends)
	{
		bool changed = false;
		
		foreach(User user in friends)
		{
			if(user != null && user._hasApp)
			{
				string id = user._id;
				// Only invited, still pending friends flip. For example, with pending a, accepted
				// b and uninvited c, all with the app, only a changes and one save follows.
				if(_invitations.ContainsKey(id) && !_invitations[id].Accepted)
				{
					changed = true;
					_invitations[id].Accepted = true;
				}
			}
		}
		
		if(changed)
		{
			SaveInvites();
		}
	}

	public int GetPendingInviteCount()
	{
		int count = 0;
		foreach(Invitation invitation in _invitations.Values)
		{
			if(!invitation.Accepted)
			{
				count++;
			}
		}

		return count;
	}

	public int GetAcceptedInviteCount()
	{
		int count = 0;
		foreach(Invitation invitation in _invitations.Values)
		{
			if(invitation.Accepted)
			{
				count++;
			}
		}
		
		return count;
	}

	private void SaveInvites()
	{
		Hashtable dataTable = new Hashtable();
		foreach(KeyValuePair<string, Invitation> pair in _invitations)
		{
			dataTable[pair.Key] = pair.Value.ToJsonData();
		}

		SilentDebug.Log("Saving friends invites: " + dataTable.toJson());
		Preference.SetString("Invitations", dataTable.toJson());
		Preference.Save(false);
	}

	private void LoadInvites()
	{
		string jsonString = Preference.GetString("Invitations", string.Empty);
		SilentDebug.Log("LOADING friends invites: " + jsonString);

		// When parsing yields no table, nothing is added.
		Hashtable table = jsonString.hashtableFromJson();
		if(table != null)
		{
			foreach(string id in table.Keys)
			{
				// A loaded entry replaces any in-memory entry with the same id.
				_invitations[id] = Invitation.FromJsonData(table[id] as Hashtable);
			}
		}
	}

	public List<Invitation> GetPendingInvitations()
	{
		List<Invitation> invitations = new List<Invitation>();
		foreach(string friendId in _invitations.Keys)
		{
			if(!_invitations[friendId].Accepted)
			{
				invitations.Add(_invitations[friendId]);		
			}
		}

		return invitations;
	}

	public void CancelInvitation(string userID)
	{
		// An id that is not in the record is ignored by Dictionary.Remove.
		_invitations.Remove(userID);
	}
}
