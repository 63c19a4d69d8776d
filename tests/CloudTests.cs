/*
 * Tests the cloud profile flow against a local backend. A second device's profile is registered
 * and saved straight through BackendServer under the local Facebook id. The game then signs in,
 * lists the profiles linked to it, switches or transfers links and fetches the list again. Helpers
 * read the shared singletons and run PlayerLoop so backend replies are handled before anything is
 * asserted. Event handlers are removed right after each use so later code does not count them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class CloudTests : GameTest
{
	private static BackendCloudProfileIdentityManager Profiles
	{
		get { return AutoSingleton<BackendCloudProfileIdentityManager>.Instance; }
	}

	private static string CurrentRid
	{
		get { return AutoSingleton<BackendCredentialsManager>.Instance.GetCurrentCredentials().Rid; }
	}

	/// <summary>
	/// Another device of the player, signed in to Facebook, saved this progress to its profile.
	/// </summary>
	private static string PutOtherDevice(int xp, int bucks)
	{
		Hashtable login = new Hashtable();
		// The same Facebook id as the local user, so once this device logs in to Facebook this
		// profile is found alongside its own.
		login["FacebookId"] = FacebookClient.LocalUserId;
		Hashtable data = new Hashtable();
		data["XP"] = xp;
		// LootManager's data is stored as a JSON string inside Data; with bucks 77 it reads
		// {"LootInventory":{"buck":77}}.
		data["LootManager"] = "{\"LootInventory\":{\"buck\":" + bucks + "}}";
		// The registration reply is parsed and sent back as the save, so the Data lands on the
		// record with the Rid it was given.
		Hashtable save = BackendServer.Instance.RegisterProfile(login.toJson()).hashtableFromJson();
		save["Data"] = data;
		BackendServer.Instance.SaveProfile(save.toJson());
		return (string)save["Rid"];
	}

	private static List<string> RetrievedRids()
	{
		// true forces a fetch, and the list is filled only once a frame has handled the reply.
		Assert.True(Profiles.RetrieveCurrentProfileIdentities(true));
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		return Profiles.ProfileIdentities.ConvertAll(p => p.Identity.Rid());
	}

	private static void Click(string text)
	{
		Assert.True(MenuScreen.Click(text), text + " not on screen:\n" + MenuScreen.Print());
		PlayerLoop.Run(0.1f);
	}

	[Fact]
	public void CloudSettingsSignInAndSwitchToAnotherProfileWithItsProgress()
	{
		Boot();
		string own = CurrentRid;
		string other = PutOtherDevice(150, 77);
		// 40 local XP against the other profile's 150, so the screen and the level show which
		// progress is in use.
		AutoSingleton<LevelsManager>.Instance.RegisterXP(40);
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.options), false);
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Click("Cloud");
		Click("Log in");
		string screen = MenuScreen.Print();
		Assert.Contains("\"Log out\"", screen);
		Assert.Contains("\"Total XP: 150\"", screen);
		// The profile in use is listed first, then the other device's.
		Assert.Equal(new[] { own, other }, Profiles.ProfileIdentities.ConvertAll(p => p.Identity.Rid()));

		int loads = 0;
		Action onLoad = () => loads++;
		BackendCloudEvents.GameLoadedFromCloudEvent += onLoad;
		Click("Use this profile");
		Click("Use the cloud");
		BackendCloudEvents.GameLoadedFromCloudEvent -= onLoad;

		Assert.Equal(1, loads);
		Assert.Equal(other, CurrentRid);
		// Level 2 and 77 bucks come from the other device's save, which replaced the 40 local XP.
		Assert.Equal(2, AutoSingleton<LevelsManager>.Instance.Current.Value);
		Assert.Equal(77, LootManager.Instance.Get(LootItemFactory.Create("buck")).Amount);

		Assert.Contains("\"Total XP: 150\"", MenuScreen.Print());
		Assert.DoesNotContain("\"Total XP: 40\"", MenuScreen.Print());

		Click("Google sign-in");
		Assert.True(AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.googlePlay));
		Click("Google sign-out");
		Assert.False(AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.googlePlay));
	}

	[Fact]
	public void TheDeviceKeepsItsProfileAndASecondDeviceFindsItOnceSignedIn()
	{
		Boot();
		string first = CurrentRid;
		AutoSingleton<GameFacebookManager>.Instance.Login(() => { });
		Boot();
		Assert.Equal(first, CurrentRid);

		// Deleting the saved prefs makes the next boot start a new profile; after signing in, both
		// are listed with the current one first.
		File.Delete("PlayerPrefs.json");
		Boot();
		Assert.NotEqual(first, CurrentRid);
		AutoSingleton<GameFacebookManager>.Instance.Login(() => { });
		Assert.Equal(new[] { CurrentRid, first }, RetrievedRids());
	}

	[Fact]
	public void TransferLinksMovesTheSignedInIdsToTheProfileInUse()
	{
		Boot();
		string other = PutOtherDevice(150, 77);
		AutoSingleton<GameFacebookManager>.Instance.Login(() => { });
		Assert.Equal(2, RetrievedRids().Count);

		int completed = 0;
		Action onCompleted = () => completed++;
		BackendCloudProfileIdentityManager.TransferLinksCompletedEvent += onCompleted;
		// After the transfer only the profile in use is listed, and it now carries the Facebook
		// id.
		Profiles.TransferLinks(other);
		BackendCloudProfileIdentityManager.TransferLinksCompletedEvent -= onCompleted;

		Assert.Equal(1, completed);
		Assert.Equal(new[] { CurrentRid }, RetrievedRids());
		Assert.Equal(FacebookClient.LocalUserId, Profiles.ProfileIdentities[0].Identity.FacebookId);
	}

	[Fact]
	public void ASignInLinksAFreeIdAndTheListIsFetchedAgainOnlyOnChangeOrError()
	{
		Boot();
		Assert.True(RetrievedRids().Count == 1 && Profiles.ProfileIdentities[0].Identity.IsAnonymous());
		// false fetches only when something changed, and nothing has since the first fetch.
		Assert.False(Profiles.RetrieveCurrentProfileIdentities(false));

		AutoSingleton<SocialManager>.Instance.AuthenticateGooglePlay();
		// A Google sign-in counts as a change, so the same call now fetches.
		Assert.True(Profiles.RetrieveCurrentProfileIdentities(false));
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		Assert.Equal(PlayGameServices.LocalPlayerId, Profiles.ProfileIdentities[0].Identity.GoogleId);

		// The backend lost its profiles: the fetch fails and the list stays as it was.
		File.Delete("backend/profiles.json");
		BackendServer.Restart();
		List<ProfileIdentity> failed = null;
		Action<List<ProfileIdentity>> onError = profiles => failed = profiles;
		BackendCloudProfileIdentityManager.ProfileIdentityRetrieveErrorEvent += onError;
		Assert.True(Profiles.RetrieveCurrentProfileIdentities(true));
		PlayerLoop.Frame(PlayerLoop.FrameTime);
		BackendCloudProfileIdentityManager.ProfileIdentityRetrieveErrorEvent -= onError;
		// The error event gets the list as it was, still one profile.
		Assert.Single(failed);
	}
}
