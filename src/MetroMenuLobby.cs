/*
 * Builds and runs the multiplayer lobby page: a status bar, a friend-game button, an optional
 * random-game button, and a pull-to-refresh slider that lists matches in "my turn" and "opponent's
 * turn" sections. OnAwake subscribes to backend and game events and Cleanup removes them.
 * UpdateList stores the latest match lists and flags, but rebuilds the slider only while this page
 * is on top of the menu stack. A received match that is not over starts a chain of two replay
 * downloads, the player's and then the opponent's, before the match goes to the loading manager.
 * Join conflicts and failures are answered with popups or a bike-selection page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using P31RestKit;

public class MetroMenuLobby : MetroMenuPage
{
	private MetroLayout _matchesLayout;
	private MetroSlider _slider;
	private MetroViewport _viewport;
	private MetroLayout _rightForegroundlayout;
	private MetroLayout _leftForegroundlayout;
	private MetroLabel _updateLabel;
	
	/// <summary>
	/// Setup is public and is also called from OnStart, so this flag makes sure the layout is built
	/// only once.
	/// </summary>
	private bool _initialized;

	private bool _limitReached;
	/// <summary>
	/// These two fields hold the flags from the last UpdateList. The Maybe stays unset until the
	/// first match list arrives, and until then StartNewGameFunc does nothing.
	/// </summary>
	Maybe<bool> _versionCanCreateMatchup;
	/// <summary>
	/// When false, the next OnFocus refreshes the matches and sets this to true. OnStart sets it
	/// from the tutorial result, and StartNewGameFunc clears it after showing a message popup.
	/// </summary>
	public bool RefreshFocus { get; set; }
	
	/// <summary>
	/// _updateWaitingTime is the minimum number of seconds between pull refreshes. _timeStamp is
	/// when Setup ran or when the last pull refresh started.
	/// </summary>
	private int _updateWaitingTime;
	private DateTime _timeStamp;
	
	/// <summary>
	/// These lists are null until the first UpdateList. OnDelete edits them in place and then
	/// redraws from them.
	/// </summary>
	List<MultiplayerMatch> _myTurnList;
	List<MultiplayerMatch> _theirTurnList;
	
	protected override void OnAwake()
	{
		_initialized = false;
		_limitReached = false;
		_versionCanCreateMatchup = new Maybe<bool>();
		RefreshFocus = false;
		// Every handler added here is removed in Cleanup. The two lists must stay paired one for
		// one, or the class-level events would keep calling this page after it is gone.
		GameEvents.MatchupPushReceivedEvent += OnMatchupPushReceived;
		BackendEvents.MatchesReceivedEvent += UpdateList;
		BackendEvents.MatchReceivedEvent += OnMatchReceived;
		BackendEvents.ReplayDataReceivedEvent += OnReplayDataReceived;
		BackendEvents.MatchJoinFailedEvent += PrepareGame;
		BackendEvents.MatchAlreadyCreatedEvent += GameAlreadyCreated;
		BackendEvents.RandomMatchAlreadyCreatedEvent += RandomGameAlreadyCreated;
		BackendEvents.ReplayDataFailedEvent += OnReplayDataFailed;
		base.OnAwake();
	}
	
	protected override void Cleanup()
	{
		GameEvents.MatchupPushReceivedEvent -= OnMatchupPushReceived;
		BackendEvents.MatchesReceivedEvent -= UpdateList;
		BackendEvents.MatchReceivedEvent -= OnMatchReceived;
		BackendEvents.ReplayDataReceivedEvent -= OnReplayDataReceived;
		BackendEvents.MatchJoinFailedEvent -= PrepareGame;
		BackendEvents.MatchAlreadyCreatedEvent -= GameAlreadyCreated;
		BackendEvents.RandomMatchAlreadyCreatedEvent -= RandomGameAlreadyCreated;
		BackendEvents.ReplayDataFailedEvent -= OnReplayDataFailed;
		base.Cleanup ();
	}
	
	public override void OnBlur()
	{
		// _viewport is null until Setup has built the layout.
		if(_viewport != null)
			_viewport.ViewportCamera.enabled = false;
		
		base.OnBlur();
	}
	
	public override void OnFocus()
	{
		if(!RefreshFocus)
		{
			RefreshMatches();
			RefreshFocus = true;
		}
		
		base.OnFocus();
	}
	
	void OnMatchupPushReceived(bool atLaunch)
	{
		// A push that arrives at launch does not trigger a refresh; only pushes received while the
		// app is running do.
		if (atLaunch == false)
		{
			RefreshMatches();
		}
	}
	
	/// <summary>
	/// Asks for a friend list for each logged-in platform whose list is non-null but empty; a null
	/// list skips that request. It then requests the matches, which come back through
	/// MatchesReceivedEvent into UpdateList.
	/// </summary>
	public void RefreshMatches()
	{
		List<User> myFacebookFriends = AutoSingleton<FriendsManager>.Instance.Friends(SocialPlatform.facebook);
		if(AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.facebook) && myFacebookFriends != null && myFacebookFriends.Count == 0)
		{
			AutoSingleton<FriendsManager>.Instance.RetrieveFacebookFriends();
		}
		
		List<User> myGameCenterFriends = AutoSingleton<FriendsManager>.Instance.Friends(SocialPlatform.gameCenter);
		if(AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.gameCenter) && myGameCenterFriends != null && myGameCenterFriends.Count == 0)
		{
			AutoSingleton<FriendsManager>.Instance.RetrieveGameCenterFriends();
		}
		
		AutoSingleton<BackendMatchupManager>.Instance.GetMatches(true);
	}
	
	public MetroMenuPage Setup()
	{
		if(!_initialized)
		{
			AddSlice9Background(MetroSkin.Slice9BackgroundGrid, MetroSlice9.Slice9Content.full);
			_timeStamp = DateTime.Now;
			// Falls back to 2 seconds when the key is missing.
			_updateWaitingTime = Database.KeyValuesDB.Get<int>(LOBBY.PULL_UPDATE_TIMER, 2);
			
			// Each foreground layout is split into a 0.55 spacer and a 0.45 panel. LayoutChilds
			// later moves both layouts outward and mirrors the left panel.
			_rightForegroundlayout = MetroLayout.Create(Direction.horizontal);
			Add(_rightForegroundlayout);
			
			_rightForegroundlayout.Add(MetroSpacer.Create(0.55f));
			MetroLayout right = MetroLayout.Create(Direction.vertical);
			right.SetMass(0.45f);
			right.AddSlice9Background(MetroSkin.Slice9SelectCarRightBackground, MetroSlice9.Slice9Content.full);
			_rightForegroundlayout.Add(right);
			
			_leftForegroundlayout = MetroLayout.Create(Direction.horizontal);
			Add(_leftForegroundlayout);
			
			MetroLayout left = MetroLayout.Create(Direction.vertical);
			left.SetMass(0.45f);
			left.AddSlice9Background(MetroSkin.Slice9SelectCarRightBackground, MetroSlice9.Slice9Content.full);
			_leftForegroundlayout.Add(left);
			
			_leftForegroundlayout.Add(MetroSpacer.Create(0.55f));
			
			//lobby layout
			MetroLayout lobby = MetroLayout.Create(Direction.vertical);
			Add(lobby);
			
			//status bar
			MetroLayout status_layout = MetroLayout.Create(Direction.horizontal);
			status_layout.SetMass(0.1f);
			lobby.Add(status_layout);
			status_layout.Add(MetroStatusBar.Create(AutoSingleton<LevelsManager>.Instance.Current, true, true));
			
			//content
			MetroLayout content_layout = MetroLayout.Create(Direction.horizontal);
			content_layout.SetMass(0.9f);
			lobby.Add(content_layout);
			content_layout.Add(MetroSpacer.Create(0.15f));
			
			MetroLayout content_right_layout = MetroLayout.Create(Direction.vertical);
			content_right_layout.SetMass(0.7f);
			content_layout.Add(content_right_layout);
			
			//buttons layout
			MetroLayout buttons_layout = MetroLayout.Create(Direction.horizontal);
			buttons_layout.SetMass(0.2f);
			content_right_layout.Add(buttons_layout);
			
			buttons_layout.Add(MetroSpacer.Create(0.05f));
			
			MetroButton friendgame_btn = MetroSkin.CreateMenuButton("txt_lobbyFriendsGame".Localize().Wrap(10), MenuSpriteID.ICONFRIENDS, 1.5f, false);	
			friendgame_btn.SetStyle(MetroStyle.Highlight);
			friendgame_btn.Label.AlignmentOffset++;
			// The friend-selection popup calls StartGameWithFriend with the chosen user.
			friendgame_btn.OnButtonClicked += () =>
			{
				AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroPopupFriendSelection>().Setup(StartGameWithFriend), MetroAnimation.popup);
			};
			buttons_layout.Add(friendgame_btn);
			
			// Because the default is 1, the random-game button is shown when the key is missing.
			if(Database.KeyValuesDB.Get<int>(MULTIPLAYER.RANDOM_ENABLED, 1) == 1)
			{
				//random game
				MetroButton randomgame_btn = MetroSkin.CreateMenuButton("txt_lobbyRandomGame".Localize().Wrap(10), MenuSpriteID.ICONRANDOMPLAYER, 1.5f, false);
				randomgame_btn.Label.AlignmentOffset++;
				randomgame_btn.OnButtonClicked += () =>
				{
					// Pushes a loading overlay while the join runs. PrepareGame, OnMatchReceived
					// or CancelJoin later pop it.
					AutoSingleton<BackendMatchupManager>.Instance.JoinRandomMatch();
					AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());
				};
				buttons_layout.Add(randomgame_btn);
			}
			
			buttons_layout.Add(MetroSpacer.Create(0.05f));
			
			//matches
			_matchesLayout = MetroLayout.Create(Direction.vertical);
			_matchesLayout.SetMass(0.85f);
			content_right_layout.Add(_matchesLayout);
			
			_viewport = MetroViewport.Create(MetroSkin.ClippedGUILayer1);
			_viewport.SetStyle(MetroStyle.Transparent);
			MetroLayout parent = MetroLayout.Create(Direction.vertical);
			parent.SetPadding(4, 0);
			_viewport.Add(parent);
			
			_slider = MetroSlider.Create(Direction.vertical, 5.5f);
			_updateLabel = MetroLabel.Create("txt_lobbyUpdating");
			_slider.Add(_updateLabel);
			_slider.OnPull += () =>
			{
				// The comparison is strict. With a 2-second wait, a pull 1.5 s or exactly 2.0 s
				// after the last refresh is ignored, and a pull at 2.1 s refreshes.
				if((DateTime.Now - _timeStamp).TotalSeconds > _updateWaitingTime)
				{
					// Shows the updating label. UpdateList sets the offset back to the label's
					// height once the new list is drawn.
					_slider.PullOffset = 0;
					if(_updateLabel != null)
						_updateLabel.SetText("txt_lobbyUpdating");
					
					RefreshMatches();
					_timeStamp = DateTime.Now;
				}
			};
			parent.Add(_slider);
			_matchesLayout.Add(_viewport);

			content_layout.Add(MetroSpacer.Create(0.15f));
			
			_initialized = true;
		}
		
		return this;
	}
	
	protected override void OnStart()
	{
		Setup();
		
		// MaybeShowTutorial returns true when it shows the tutorial; the empty lambda is its
		// completion callback.
		RefreshFocus = !AutoSingleton<TutorialManager>.Instance.MaybeShowTutorial(TutorialType.firstLobby, () =>{});
		
		base.OnStart();
	}
	
	/// <summary>
	/// Unity calls this on the component when the app pauses or resumes. Only a resume triggers a
	/// refresh.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if(!pause)
		{
			RefreshMatches();
		}
	}
	
	public override void LayoutChilds()
	{
		base.LayoutChilds();
		
		// This must run after base.LayoutChilds, which sets the positions. It pushes each
		// foreground layout 30% of the zone width toward its own side.
		_rightForegroundlayout.transform.localPosition += new Vector3(ZoneWidth * 0.3f, 0, 0);
		_leftForegroundlayout.transform.localPosition += new Vector3(-ZoneWidth * 0.3f, 0, 0);
		
		// The first child is the left panel. It uses the same right-side background, so an x scale
		// of -1 flips it into a mirror image.
		_leftForegroundlayout.GetChilds()[0].transform.localScale = new Vector3(-1, 1, -1);
	}
	
	/// <summary>
	/// Called by a match entry panel when its match is deleted. Remove does nothing for the list
	/// that does not hold the match. The cached flags are reused for the redraw, and the
	/// over-matches list is passed as null because UpdateList never reads it.
	/// </summary>
	void OnDelete(MultiplayerMatch m)
	{
		_myTurnList.Remove(m);
		_theirTurnList.Remove(m);
		UpdateList(_limitReached, _versionCanCreateMatchup.Get(), _myTurnList, _theirTurnList, null);
	}
	
	private void UpdateList(bool limitReached, bool versionCanCreateMatchup, List<MultiplayerMatch> playerTurnMatches, List<MultiplayerMatch> opponentTurnMatches, List<MultiplayerMatch> overMatches)
	{
		_limitReached = limitReached;
		_versionCanCreateMatchup.Set(versionCanCreateMatchup);
		_myTurnList = playerTurnMatches;
		_theirTurnList = opponentTurnMatches;
		if(_slider != null && AutoSingleton<MetroMenuStack>.Instance.Peek() == this) //menu transition finished (listener is also call when matches are update from server while waiting in menuload3d)
		{
			// Clears the old entries and adds a fresh pull-to-update label at the top. Setting
			// PullOffset to the label's height matches the reset done after a pull.
			_slider.Clear();
			
			_updateLabel = MetroLabel.Create("txt_lobbyPullToUpdate");
			_slider.Add(_updateLabel);
			_slider.PullOffset = _slider.ChildHeight;
			
			// A section is added only when it has matches. It holds a title, a separator, one
			// entry panel per match, and a trailing spacer.
			if(playerTurnMatches.Count > 0)
			{
				//section title my turn
				MetroLabel youlabel = MetroLabel.Create("txt_lobbyMyTurn");
				youlabel.SetStyle(MetroStyle.ListTitle);
				youlabel.SetMass(0.25f);
				_slider.Add(youlabel);
				
				//separator
				MetroSpacer youspacer = MetroSpacer.Create(0.125f);
				youspacer.AddSlice9Background(MetroSkin.Slice9Separator, MetroSlice9.Slice9Content.full);
				youspacer.SetPadding(18, 0);
				_slider.Add(youspacer);
				
				foreach(MultiplayerMatch mm in playerTurnMatches)
				{
					MetroPanelMatchEntry panel = MetroPanelMatchEntry.Create(mm, OnDelete);
					_slider.Add(panel);
				}
				_slider.Add(MetroSpacer.Create(.1f));
			}
			
			if(opponentTurnMatches.Count > 0)
			{
				//section title opponents turn
				MetroLabel opponentlabel = MetroLabel.Create("txt_lobbyOpponentTurn");
				opponentlabel.SetStyle(MetroStyle.ListTitle);
				opponentlabel.SetMass(0.25f);
				_slider.Add(opponentlabel);
				
				//separator
				MetroSpacer opponentspacer = MetroSpacer.Create(0.125f);
				opponentspacer.AddSlice9Background(MetroSkin.Slice9Separator, MetroSlice9.Slice9Content.full);
				opponentspacer.SetPadding(18, 0);
				_slider.Add(opponentspacer);
				
				foreach(MultiplayerMatch mm in opponentTurnMatches)
				{
					MetroPanelMatchEntry panel = MetroPanelMatchEntry.Create(mm, OnDelete);
					_slider.Add(panel);
				}
				_slider.Add(MetroSpacer.Create(.1f));
			}
			
			// Reflow lays out the newly added children again.
			_matchesLayout.Reflow();
		}
	}
	
	void StartNewGameFunc()
	{
		// Does nothing until UpdateList has set the version flag. The version check comes before
		// the limit check. Each message popup clears RefreshFocus so the next focus refreshes the
		// list.
		if (_versionCanCreateMatchup.IsSet())
		{
			if (_versionCanCreateMatchup.Get() == false)
			{
				AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroPopupMessage>().Setup("txt_lobbyVersionCantCreateMatchupTitle", "txt_lobbyVersionCantCreateMatchupMsg"),MetroAnimation.popup);
				RefreshFocus = false;
			}
			else if (_limitReached == true)
			{
				AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroPopupMessage>().Setup("txt_lobbyLimitReachedTitle", "txt_lobbyLimitReachedMsg"),MetroAnimation.popup);
				RefreshFocus = false;
			} 
			else
			{
				AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroPopupStartNewGame>(), MetroAnimation.popup);	
			}
		}
	}
	
	private void OnMatchReceived(MultiplayerMatch mm)
	{
		// A match that is over pops the page below (the loading overlay) and opens bike selection
		// in the match's own game mode. Any other state starts the replay downloads.
		if(mm.Matchup.State == MatchupState.OVER)
		{			
			AutoSingleton<MetroMenuStack>.Instance.Pop(); //Needed to pop the LoadingIAP Page
			
			MetroMenuSelectBike select_bike_page = MetroMenuPage.Create<MetroMenuSelectBike>();
			select_bike_page.Setup(mm.GameMode);
			AutoSingleton<MetroMenuStack>.Instance.Push(select_bike_page, MetroAnimation.fade);
		}
		else
		{
			GetReplayData(mm, true);
		}
	}
	
	/// <summary>
	/// isPlayer selects which side's replay URL to use. An empty or null URL skips the download and
	/// goes straight to the received handler with no response.
	/// </summary>
	private void GetReplayData(MultiplayerMatch mm, bool isPlayer)
	{
		string replayUrl = isPlayer ? mm.Matchup.Player.Turn.ReplayUrl : mm.Matchup.Opponent.Turn.ReplayUrl;
		if(!string.IsNullOrEmpty(replayUrl))
		{
			AutoSingleton<BackendMatchupManager>.Instance.GetMatchupTurnReplayData(replayUrl, mm, isPlayer);
		}
		else
		{
			OnReplayDataReceived(null, mm, isPlayer);
		}
	}
	
	/// <summary>
	/// Steps through the chain. With isPlayer true, it stores the player's replay data and then
	/// fetches the opponent's; with isPlayer false, it stores the opponent's data and loads the
	/// game. A null response stores null data.
	/// </summary>
	private void OnReplayDataReceived(HttpResponse response, MultiplayerMatch mm, bool isPlayer)
	{
		string replayData = response != null ?  response.GetStringBody() : null;
		if(isPlayer)
		{
			mm.Matchup.Player.Turn.SetReplayDataFromReplayUrl(replayData);
			GetReplayData(mm, false);
		}
		else
		{
			mm.Matchup.Opponent.Turn.SetReplayDataFromReplayUrl(replayData);
			AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigGame(mm));
		}
	}
	
	private void OnReplayDataFailed(MultiplayerMatch mm, bool isPlayer)
	{
		// A failed download is handled like an empty response, so the chain goes on and the game
		// still loads.
		OnReplayDataReceived(null, mm, isPlayer);
	}
	
	private void PrepareGame()
	{
		// A failed join pops the loading overlay and opens bike selection in random-multiplayer
		// mode.
		AutoSingleton<MetroMenuStack>.Instance.Pop(); //pops the loading screen
		MetroMenuSelectBike select_bike_page = MetroMenuPage.Create<MetroMenuSelectBike>();
		select_bike_page.Setup(GameMode.multiplayerRandom);
		AutoSingleton<MetroMenuStack>.Instance.Push(select_bike_page, MetroAnimation.fade);
	}
	
	private void GameAlreadyCreated(string url)
	{
		// The url is not used here. The popup's button runs CancelJoin.
		MetroPopupMessage popup = MetroMenuPage.Create<MetroPopupMessage>().Setup("txt_backendMatchupConflictTitle", "txt_backendMatchupConflictDescr", "txt_backendMatchupConflictBtn", CancelJoin);
		AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
	}
	
	private void RandomGameAlreadyCreated(string url)
	{
		MetroPopupYesNoLater popup = MetroMenuPage.Create<MetroPopupYesNoLater>().Setup("txt_backendRandomMatchupConflictTitle", "txt_backendRandomMatchupConflictDescr", "txt_play", "txt_cancel", false);
		popup.OnButtonYes(() => {
			// Yes fetches the existing match at url with an empty callback, and No cancels the
			// join.
			AutoSingleton<BackendMatchupManager>.Instance.GetMatch(url, () => {});
		});
		popup.OnButtonNo(CancelJoin);
		AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
	}
	
	private void CancelJoin()
	{
		// Pops two pages: first the conflict popup, then the loading overlay beneath it.
		AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
		AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.fadepop);
	}
	
	private void StartGameWithFriend(User user)
	{
		// Closes the friend-selection popup before opening bike selection in friend mode for the
		// chosen user.
		AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);	
		
		MetroMenuSelectBike select_bike_page = MetroMenuPage.Create<MetroMenuSelectBike>();
		select_bike_page.Setup(GameMode.multiplayerFriend, user);
		AutoSingleton<MetroMenuStack>.Instance.Push(select_bike_page, MetroAnimation.fade);
	}
}
