/*
 * Shows a popup for picking a friend who already has the game, passing the pick to onSelection. An
 * invite button swaps this popup for the invite popup, and a random button starts a friend match
 * with a random listed friend. Friends already in a game are filtered out first, and the list or a
 * no-more-friends label fills the lower part.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MetroPopupFriendSelection : MetroPopupPage
{
    public MetroPopupFriendSelection Setup(Action<User> onSelection)
    {
        MetroLayout layout = MetroLayout.Create(Direction.vertical);
        Add(layout);

        MetroLayout topLayout = MetroLayout.Create(Direction.horizontal);
        topLayout.SetMass(0.15f);
        topLayout.SetPadding(4f, 0f);
        layout.Add(topLayout);
    
        if (AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.facebook) || AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.gameCenter))
        {
            MetroButton inviteButton = MetroButton.Create("txt_friendsInvite");
            inviteButton.OnButtonClicked += () =>
            {
                // Pops this popup and pushes the invite popup, both without animation, so one
                // replaces the other.
                AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.none);
                MetroPopupFriendInvite inviteFriendPage = MetroMenuPage.Create<MetroPopupFriendInvite>().Setup();
                AutoSingleton<MetroMenuStack>.Instance.Push(inviteFriendPage, MetroAnimation.none);
            };
            topLayout.Add(inviteButton);
        }

        List<User> friendsWithApp = AutoSingleton<FriendsManager>.Instance.FriendsWithApp(SocialPlatform.all);
        if (friendsWithApp != null && friendsWithApp.Count > 0)
        {
            // Friends whose Facebook or Game Center id matches a user in
            // BackendMatchupManager.UsersInGame are dropped. If that empties the list, the
            // no-more-friends label below is shown instead.
            friendsWithApp.RemoveAll(u => AutoSingleton<BackendMatchupManager>.Instance.UsersInGame.Find(mp => { return mp.FacebookId == u._id || mp.GameCenterId == u._id; }) != null);

            if (friendsWithApp.Count > 0)
            {
                MetroButton randomButton = MetroButton.Create("txt_random");
                randomButton.OnButtonClicked += () =>
                {
                    // The lambda captures the filtered list, which has at least one entry when
                    // this button is made.
                    PrepareRandomFriendsGame(friendsWithApp);
                };
                topLayout.Add(randomButton);

                MetroViewport viewport = MetroViewport.Create(MetroSkin.ClippedGUILayer4);
                viewport.SetMass(0.85f);
                viewport.SetStyle(MetroStyle.Transparent);

                MetroLayout viewportLayout = MetroLayout.Create(Direction.vertical);
                viewportLayout.SetPadding(8f, 0f);
                viewport.Add(viewportLayout);

                MetroSlider slider = MetroSlider.Create(Direction.vertical, 5.5f);
                viewportLayout.Add(slider);

                int gameCenterMaxPics = Database.KeyValuesDB.Get<int>(GAMECENTER.MAX_PICTURES, 50);
                foreach (User user in friendsWithApp)
                {
                    // Every entry gets the same flag, compared only with the Game Center picture
                    // limit (default 50) whatever platform the friends are on. Example: 49 friends
                    // allow downloads, 50 don't.
                    bool canDownload = friendsWithApp.Count < gameCenterMaxPics;
                    MetroPanelFriendEntry friend = MetroPanelFriendEntry.Create(user, onSelection, canDownload);
                    slider.Add(friend);
                }

                layout.Add(viewport);
            }
            else
            {
                MetroLabel noFriendsWithApp = MetroLabel.Create("txt_lobbyNoMoreFriends");
                noFriendsWithApp.SetMass(0.85f);
                layout.Add(noFriendsWithApp);
            }
        }
        else
        {
            MetroLabel noFriendsWithApp = MetroLabel.Create("txt_lobbyNoMoreFriends");
            noFriendsWithApp.SetMass(0.85f);
            layout.Add(noFriendsWithApp);
        }

        AddPopupCloseButton();

        return this;
    }

    /// <summary>
    /// The random pick is one of the friends listed above.
    /// </summary>
    private void PrepareRandomFriendsGame(List<User> friendsWithApp)
    {
        // The int overload of Random.Range excludes the upper bound, so for 3 friends the index is
        // 0, 1 or 2.
        int randomIndex = UnityEngine.Random.Range(0, friendsWithApp.Count);
        AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
        MetroMenuSelectBike bikeSelect = MetroMenuPage.Create<MetroMenuSelectBike>();
        bikeSelect.Setup(GameMode.multiplayerFriend, friendsWithApp[randomIndex]);
        AutoSingleton<MetroMenuStack>.Instance.Push(bikeSelect, MetroAnimation.fade);
    }
}
