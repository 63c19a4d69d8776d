/*
 * Shows a popup listing friends on one social platform who don't have the game, so the player can
 * invite one and go straight to bike selection for a friend match. Setup builds two tabs when
 * SocialManager reports a login for SocialPlatform.all, or a plain heading for Facebook or Game
 * Center alone, then calls ChangeSocialPlatform. ChangeSocialPlatform replaces _content with a new
 * friend list or a no-friends label on each tab click. Inviting hands the friend's id to
 * FriendsManager, and the callback opens bike selection only if that friend is among the invited
 * ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MetroPopupFriendInvite : MetroPopupPage
{
    /// <summary>
    /// Platform whose list is shown. If no branch in Setup sets it, the first ChangeSocialPlatform
    /// call uses its default value.
    /// </summary>
    private SocialPlatform _selectedPlatform;

    private MetroLayout _layout;
    private MetroWidget _content;
    private MetroButton _leftTab;
    private MetroButton _rightTab;
    
    public MetroPopupFriendInvite Setup()
    {
        _layout = MetroLayout.Create(Direction.vertical);
        Add(_layout);

        MetroLayout topLayout = MetroLayout.Create(Direction.horizontal);
        topLayout.SetMass(0.15f);
        topLayout.SetPadding(4f, 0f);
        _layout.Add(topLayout);

        if (AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.all))
        {
            topLayout.Add(MetroSpacer.Create(0.1f));

            _leftTab = MetroButton.Create("FACEBOOK");
            _leftTab.SetStyle(MetroStyle.LeftSideTabButton);
            _leftTab.SetMass(0.2f);
            // The Facebook tab starts disabled because Facebook is selected first.
            // ChangeSocialPlatform keeps the selected tab disabled and the other tab clickable.
            _leftTab.enabled = false;
            _leftTab.OnButtonClicked += () =>
            {
                ChangeSocialPlatform(SocialPlatform.facebook);
            };
            topLayout.Add(_leftTab);

            MetroIcon buttonSplitter = MetroIcon.Create(MenuSpriteID.BUTTONSPLITTER, 1.63f);
            buttonSplitter.SetMass(0.0001f);
            topLayout.Add(buttonSplitter);

            _rightTab = MetroButton.Create("GAME CENTER");
            _rightTab.SetStyle(MetroStyle.RightSideTabButton);
            _rightTab.SetMass(0.2f);
            _rightTab.OnButtonClicked += () =>
            {
                ChangeSocialPlatform(SocialPlatform.gameCenter);
            };
            topLayout.Add(_rightTab);

            topLayout.Add(MetroSpacer.Create(0.05f));

            _selectedPlatform = SocialPlatform.facebook;
        }
        else if (AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.facebook))
        {
            topLayout.Add(MetroLabel.Create("FACEBOOK"));
            _selectedPlatform = SocialPlatform.facebook;
        }
        else if (AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.gameCenter))
        {
            topLayout.Add(MetroLabel.Create("GAME CENTER"));
            _selectedPlatform = SocialPlatform.gameCenter;
        }

        ChangeSocialPlatform(_selectedPlatform);

        AddPopupCloseButton();

        return this;
    }

    private void ChangeSocialPlatform(SocialPlatform platform)
    {
        _selectedPlatform = platform;

        // The previous list or label is removed and destroyed before a new one is built, so
        // repeated tab clicks don't stack content.
        if (_content != null)
        {
            _layout.Remove(_content).Destroy();
        }

        // content
        List<User> friendsToInvite = AutoSingleton<FriendsManager>.Instance.FriendsWithoutApp(_selectedPlatform);

        if (friendsToInvite != null)
        {
            // Friends whose Facebook or Game Center id matches a player already in a game are left
            // out, so the list can become empty and falls through to the no-friends label.
            friendsToInvite.RemoveAll(u => AutoSingleton<BackendMatchupManager>.Instance.UsersInGame.Find(mp => { return mp.FacebookId == u._id || mp.GameCenterId == u._id; }) != null);
        }

        if (friendsToInvite != null && friendsToInvite.Count > 0)
        {
            _content = MetroViewport.Create(MetroSkin.ClippedGUILayer4);
            _content.SetMass(0.85f);
            _content.SetStyle(MetroStyle.Transparent);

            MetroLayout viewportLayout = MetroLayout.Create(Direction.vertical);
            viewportLayout.SetPadding(8f, 0f);
            _content.Add(viewportLayout);

            MetroSlider slider = MetroSlider.Create(Direction.vertical, 5.5f);
            viewportLayout.Add(slider);

            int facebookMaxPics = Database.KeyValuesDB.Get<int>(FACEBOOK.MAX_PICTURES, 200);
            int gameCenterMaxPics = Database.KeyValuesDB.Get<int>(GAMECENTER.MAX_PICTURES, 50);

            // Picture downloads are allowed only when the list is shorter than the limit for its
            // platform, with the platform judged by the first friend. The limits come from
            // KeyValuesDB with defaults of 200 and 50. Example: 60 Game Center friends against a
            // limit of 50 turn downloads off for every entry.
            bool canDownload = (friendsToInvite[0]._isGameCenterUser && friendsToInvite.Count < gameCenterMaxPics) || (!friendsToInvite[0]._isGameCenterUser && friendsToInvite.Count < facebookMaxPics);
            foreach (User user in friendsToInvite)
            {
                MetroPanelFriendEntry friend = MetroPanelFriendEntry.Create(user, (User u) =>
                {
                    InviteFriend(_selectedPlatform, u);
                }, canDownload);
                slider.Add(friend);
            }

            _layout.Add(_content);
        }
        else
        {
            _content = MetroLabel.Create("txt_noFriends");
            _content.SetMass(0.85f);
            _layout.Add(_content);
        }

        // The tabs exist only when Setup took its logged-in-to-all branch, so this guard repeats
        // that test before touching them.
        if (AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.all))
        {
			_leftTab.enabled = _selectedPlatform == SocialPlatform.gameCenter;
			_rightTab.enabled = _selectedPlatform == SocialPlatform.facebook;
            _leftTab.ApplyStyle();
            _rightTab.ApplyStyle();
        }

        _layout.Reflow();
    }

    private void InviteFriend(SocialPlatform platform, User user)
    {
        AutoSingleton<FriendsManager>.Instance.InviteFriends(platform, (List<string> users) =>
        {
            PrepareFriendGame(users, user);
        }, user._id);
    }

    /// <summary>
    /// usersIds holds the ids reported back by the invite call. Only when the chosen user's id is
    /// among them is this popup popped and bike selection for a friend match pushed.
    /// </summary>
    private void PrepareFriendGame(List<string> usersIds, User user)
    {
        if (usersIds.Contains(user._id))
        {
            AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
            MetroMenuSelectBike bikeSelect = MetroMenuPage.Create<MetroMenuSelectBike>();
            bikeSelect.Setup(GameMode.multiplayerFriend, user);
            AutoSingleton<MetroMenuStack>.Instance.Push(bikeSelect, MetroAnimation.fade);
        }
    }
}
