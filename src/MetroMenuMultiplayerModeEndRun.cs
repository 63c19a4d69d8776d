/*
 * Shows the multiplayer end-of-run page. OnAwake reads the loaded match and subscribes to backend
 * turn, match and replay events, and OnStart fills distance, XP, stars and retry count from the
 * match unless a run already set a distance. SetupMiddleLayout builds the win tally and both
 * players' columns, SetupBottomLayout picks buttons from the match state, and ShowDataCR counts
 * the numbers up and, once the match is decided, shows the trophy and redeems win rewards.
 * Finalizing pushes a loading overlay; the TurnFinalized event pops it, grants XP and stars, and
 * runs SendTurnCR, which animates XP, rebuilds the buttons and loads the lobby while the match is
 * still open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using P31RestKit;

public class MetroMenuMultiplayerModeEndRun : MetroMenuEndRun
{
	/// <summary>
	/// Outcome from the player's side, set only by CalculateResult from the two turn scores.
	/// </summary>
	private enum Result
	{
		win = 0,
		lost,
		draw
	}

	/// <summary>
	/// Match taken from BackendMatchupManager at awake; every score, win total and retry count on
	/// the page is read from it.
	/// </summary>
	private MultiplayerMatch	_match;
	/// <summary>
	/// Bottom layout kept by SetupBottomLayout so button handlers and SendTurnCR can clear and
	/// rebuild it later.
	/// </summary>
	private MetroLayout			_bottom;

	private MetroIcon	_leftFlag;
	private MetroIcon	_rightFlag;
	/// <summary>
	/// Hidden x2 icon inside the star label; SendTurnCR shows it when the player owns the star
	/// doubler.
	/// </summary>
	private MetroIcon	_starsDoublerIcon;
	private MetroIcon	_playerIcon;
	private MetroIcon	_opponentIcon;
	private MetroLabel	_distancePlayerLbl;
	private MetroLabel	_starsPlayerLbl;
	private MetroLabel	_playerWinsLbl;
	private MetroLabel	_opponentWinsLbl;

	private Result		_result;
	/// <summary>
	/// True when the matchup was OVER at awake; TurnFinalized also sets it once the opponent has a
	/// score, which stops SendTurnCR from loading the lobby.
	/// </summary>
	private bool		_isOver;
	private bool		_turnFinalized;
	/// <summary>
	/// Retries already used this turn; RetryFunc stores _nbRetry + 1 as the new count.
	/// </summary>
	private int			_nbRetry;
	/// <summary>
	/// Win totals shown in the tally; OnStart takes the current result off so ShowTrophy can add it
	/// back on screen.
	/// </summary>
	private int			_playerWins;
	private int			_opponentWins;

	/////////////////////////////////////////////////
	/////////////////////////////////////////////////
	// UNITY FUNCTIONS
	/////////////////////////////////////////////////
	/////////////////////////////////////////////////
	protected override void OnAwake()
	{
		_match = AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded;
		_isOver = _match.Matchup.State == MatchupState.OVER;
		_turnFinalized = _match.IsPlayerTurnFinalized();

		MetroLayout	banner = MetroLayout.Create(Direction.horizontal);
		Add(banner);

		MetroIcon	bannerIcon = MetroIcon.Create(GameSpriteID.BANNERMULTIPLAYER, 2.0f);
		banner.Add(bannerIcon);

		_leftFlag = MetroIcon.Create(GameSpriteID.BANNERMULTIPLAYERFLAG, 2.0f);
		// Both flags start at the same offset; LayoutChilds rotates them opposite ways and mirrors
		// the right one so they fan out.
		_leftFlag.SetOffset(new Vector3(-7.8f, 12.0f, 0.25f));
		bannerIcon.Add(_leftFlag);

		_rightFlag = MetroIcon.Create(GameSpriteID.BANNERMULTIPLAYERFLAG, 2.0f);
		_rightFlag.SetOffset(new Vector3(-7.8f, 12.0f, 0.25f));
		bannerIcon.Add(_rightFlag);

		// These four handlers stay attached until Cleanup removes them.
		BackendEvents.TurnFinalizedEvent		+= TurnFinalized;
		BackendEvents.MatchReceivedEvent		+= OnMatchReceived;
		BackendEvents.ReplayDataReceivedEvent	+= OnReplayDataReceived;
		BackendEvents.ReplayDataFailedEvent		+= OnReplayDataFailed;

		base.OnAwake();
	}

	protected override void Cleanup()
	{
		BackendEvents.TurnFinalizedEvent		-= TurnFinalized;
		BackendEvents.MatchReceivedEvent		-= OnMatchReceived;
		BackendEvents.ReplayDataReceivedEvent	-= OnReplayDataReceived;
		BackendEvents.ReplayDataFailedEvent		-= OnReplayDataFailed;

		base.Cleanup();
	}

	protected override void OnStart()
	{
		// if distance is set means this page is called because of a player replay
		if (_distance == 0)
		{
			// With no run distance the values come from the player's stored turn, and the stored
			// retry count is copied to the match so a later retry continues from it.
			_distance = _match.Matchup.Player.Turn.Score;
			_xpGained = _match.GetPlayerXp();
			_stars = _match.GetPlayerStars();
			_nbRetry = _match.GetPlayerRetryCount();

			_match.RetryCount = _nbRetry;
		}
		else
			_nbRetry = _match.RetryCount;

		_playerWins = _match.Matchup.Player.TotalWins;
		_opponentWins = _match.Matchup.Opponent.TotalWins;

		// When the result is shown here, the winner's total is lowered by one and ShowTrophy
		// raises it again, so the count visibly ticks up; e.g. 5 wins and a win shows 4, then 5. A
		// draw changes neither.
		if (_match.PlayerNeedsToSeeResultsScreen() || _isOver)
		{
			CalculateResult();

			if (_result == Result.win)
			{
				_playerWins--;

				AutoSingleton<AchievementsManager>.Instance.CheckMPVictory(_bike.BikeConfig.LicenseID);
			}
			else if (_result == Result.lost)
				_opponentWins--;
		}

		base.OnStart();
	}

	public override void LayoutChilds()
	{
		base.LayoutChilds();

		// Rotations are set after the base layout: left flag +45°, right flag -45°, and an x scale
		// of -1 mirrors the right sprite.
		_leftFlag.transform.localRotation	= Quaternion.Euler(new Vector3(0.0f, 0.0f, 45.0f));
		_rightFlag.transform.localRotation	= Quaternion.Euler(new Vector3(0.0f, 0.0f, -45.0f));
		_rightFlag.transform.localScale		= new Vector3(-1.0f, 1.0f, 1.0f);
	}

	/////////////////////////////////////////////////
	/////////////////////////////////////////////////
	// PAGE FUNCTIONS
	/////////////////////////////////////////////////
	/////////////////////////////////////////////////
	protected override void SetupMiddleLayout(MetroLayout middle )
	{
		MetroLayout	vertSeparator = MetroLayout.Create(Direction.vertical);
		middle.Add(vertSeparator);

		// English uses the EN sprite; every other language gets the FR sprite.
		MetroIcon	icon = MetroIcon.Create(AutoSingleton<PersistenceManager>.Instance.Language == Language.english ? GameSpriteID.ICONRACEOVEREN : GameSpriteID.ICONRACEOVERFR, 2.0f);
		icon.SetMass(0.4f);
		vertSeparator.Add(icon);

		MetroLayout	score = MetroLayout.Create(Direction.horizontal);
		score.SetMass(0.1f);
		vertSeparator.Add(score);

		// Equal 0.35 spacers at both ends keep the tally centered.
		score.Add(MetroSpacer.Create(0.35f));

		string winsStr = _playerWins.ToString();
		_playerWinsLbl = MetroLabel.Create(winsStr);
		_playerWinsLbl.SetMass(0.4f);
		_playerWinsLbl.SetOffset(new Vector3(0, -1.5f, 0));
		_playerWinsLbl.SetAlignment(MetroAlign.Center);
		_playerWinsLbl.AddOutline();
		// Totals of four or more digits (1000+) switch to the smaller font so they fit.
		_playerWinsLbl.SetFont(winsStr.Length > 3 ? MetroSkin.FontBig : MetroSkin.FontVeryBig);
		score.Add(_playerWinsLbl);

		MetroIcon vs = MetroIcon.Create(GameSpriteID.VS, 1.75f);
		vs.SetMass(0.2f);
		vs.SetOffset(new Vector3(0, -1, 0));
		score.Add(vs);

		// Despite the name, lossesStr holds the opponent's wins.
		string lossesStr = _opponentWins.ToString();
		_opponentWinsLbl = MetroLabel.Create(lossesStr);
		_opponentWinsLbl.SetMass(0.4f);
		_opponentWinsLbl.SetOffset(new Vector3(0, -1.5f, 0));
		_opponentWinsLbl.SetAlignment(MetroAlign.Center);
		_opponentWinsLbl.AddOutline();
		_opponentWinsLbl.SetFont(lossesStr.Length > 3 ? MetroSkin.FontBig : MetroSkin.FontVeryBig);
		score.Add(_opponentWinsLbl);

		score.Add(MetroSpacer.Create(0.35f));

		vertSeparator.Add(MetroSpacer.Create(0.5f));



		//horizontal split between players
		MetroLayout	separator = MetroLayout.Create(Direction.vertical);
		Add(separator);

		separator.Add(MetroSpacer.Create(0.4f));

		MetroLayout	players = MetroLayout.Create(Direction.horizontal);
		players.SetMass(0.45f);
		separator.Add(players);

		MetroLayout	subPart = MetroLayout.Create(Direction.vertical);
		players.Add(subPart);

		_playerIcon = MetroWidgetPlayerPicture.Create(_match.PlayerInfo, 6.8f, PictureSize.big, 0f, 1.5f, 0f);
		_playerIcon.SetMass(0.35f);
		subPart.Add(_playerIcon);

		MetroLabel	text = MetroLabel.Create("txt_endRunYou");
		text.SetMass(0.10f);
		text.SetFont(MetroSkin.FontSmall);
		text.AddOutline();
		subPart.Add(text);

		subPart.Add(MetroSpacer.Create(0.1f));

		players.Add(MetroSpacer.Create(1.2f));


		// Distance and star labels start empty; ShowDataCR fills them.
		_distancePlayerLbl = MetroLabel.Create(string.Empty);
		_distancePlayerLbl.AddOutline();
		_distancePlayerLbl.SetMass(0.21f);
		_distancePlayerLbl.SetFont(MetroSkin.FontVeryBig);
		_distancePlayerLbl.SetAlignment(MetroAlign.Center);
		subPart.Add(_distancePlayerLbl);

		subPart.Add(MetroSpacer.Create(0.05f));

		MetroSpacer	middleSeparator = MetroSpacer.Create(0.03f);
		middleSeparator.AddSlice9Background(MetroSkin.Slice9Separator, MetroSlice9.Slice9Content.full);
		middleSeparator.SetPadding(10, 0);
		subPart.Add(middleSeparator);

		_starsPlayerLbl = MetroLabel.Create(string.Empty);
		_starsPlayerLbl.SetStyle(MetroStyle.StarCounter);
		_starsPlayerLbl.SetMass(0.12f);
		// Shifted left so the star icon at +1 and the x2 icon at +5 fit to its right.
		_starsPlayerLbl.SetOffset(new Vector3(-1.75f, 0, 0));
		_starsPlayerLbl.SetAlignment(MetroAlign.Center);
		subPart.Add(_starsPlayerLbl);

		MetroIcon	starsIcon = MetroIcon.Create(MenuSpriteID.ICONSTARS, 1.0f);
		starsIcon.SetOffset(new Vector3(1.0f, 0, 0));
		_starsPlayerLbl.Add(starsIcon);

		_starsDoublerIcon = MetroIcon.Create(GameSpriteID.X2, 1.0f);
		_starsDoublerIcon.SetOffset(new Vector3(5.0f, 0, 0));
		_starsDoublerIcon.SetActive(false);
		_starsPlayerLbl.Add(_starsDoublerIcon);

		subPart.Add(MetroSpacer.Create(0.05f));



		subPart = MetroLayout.Create(Direction.vertical);
		players.Add(subPart);

		_opponentIcon = MetroWidgetPlayerPicture.Create(_match.OpponentInfo, 6.8f, PictureSize.big, 0f, 1.5f, 0f);
		_opponentIcon.SetMass(0.35f);
		subPart.Add(_opponentIcon);

		// Opponent's display name, or the pending text key when there is no opponent info yet.
		text = MetroLabel.Create(_match.OpponentInfo != null ? _match.OpponentInfo._displayName : "txt_endRunPendingOpponent");
		text.SetMass(0.10f);
		text.SetFont(MetroSkin.FontSmall);
		text.AddOutline();
		subPart.Add(text);

		subPart.Add(MetroSpacer.Create(0.1f));

		int opponentScore = _match.GetOpponentScore();
		// A score of zero or below is taken as the opponent not having played, so waiting text
		// replaces the distance.
		if (opponentScore > 0)
		{
			MetroLabel	lbl = MetroLabel.Create(opponentScore + " "  + "m");
			lbl.AddOutline();
			lbl.SetMass(0.26f);
			lbl.SetFont(MetroSkin.FontVeryBig);
			lbl.SetAlignment(MetroAlign.Center);
			subPart.Add(lbl);
		}
		else
		{
			MetroLabel	waitingOpponent = MetroLabel.Create("txt_endRunWaitingOpponentTurn");
			waitingOpponent.SetAlignment(MetroAlign.Center);
			waitingOpponent.SetMass(0.26f);
			subPart.Add(waitingOpponent);
		}

		middleSeparator = MetroSpacer.Create(0.03f);
		middleSeparator.AddSlice9Background(MetroSkin.Slice9Separator, MetroSlice9.Slice9Content.full);
		middleSeparator.SetPadding(10, 0);
		subPart.Add(middleSeparator);

		subPart.Add(MetroSpacer.Create(0.16f));

		separator.Add(MetroSpacer.Create(0.15f));
	}

	protected override void SetupBottomLayout(MetroLayout bottom )
	{
		_bottom = bottom;

		// Everyplay mode needs the option on and the match either playable or with an unseen
		// previous result; it only changes the spacers around the buttons.
		bool	everyplayMode = AutoSingleton<PersistenceManager>.Instance.UseEveryPlay && (_match.IsPlayableForPlayer() || !_match.Matchup.IsPreviousResultSeen);

		// Three cases: results due or match over gives one play/rematch button; an unsent turn
		// that has not beaten a known opponent score gives retry and send; otherwise no buttons.
		// E.g. opponent 500 m: a 480 m run gets retry, a 520 m run gets none and ShowDataCR sends
		// it.
		if (_match.PlayerNeedsToSeeResultsScreen() || _isOver)
		{
			if (everyplayMode)
			{
				_bottom.Add(MetroSpacer.Create(0.25f));
				_bottom.Add(MetroSpacer.Create());
				_bottom.Add(MetroSpacer.Create(0.05f));
			}
			else
				_bottom.Add(MetroSpacer.Create(1.3f));

			MetroButton	playTurnButton = MetroSkin.CreateMenuButton("txt_endRunPlayTurn", MenuSpriteID.ICONPLAY, 1.5f, false);
			playTurnButton.SetStyle(MetroStyle.Highlight);
			// An over match starts a rematch; otherwise PlayTurn refreshes the match for the next
			// turn.
			if (_isOver)
				playTurnButton.OnButtonClicked += Rematch;
			else
				playTurnButton.OnButtonClicked += PlayTurn;
			_bottom.Add(playTurnButton);

			_bottom.Add(MetroSpacer.Create(0.25f));
		}
		else if (!_turnFinalized && (_match.Matchup.Opponent.Turn.Score <= 0 || _distance <= _match.Matchup.Opponent.Turn.Score))
		{	
			if (!everyplayMode)
				_bottom.Add(MetroSpacer.Create(0.25f));

			// did not finalize turn yet, let him chose
			bool	bigButton = (float)Screen.width / (float)Screen.height <= 1.5f;
			MetroButtonBuy	retryButton = MetroButtonBuy.Create("txt_endRunRetry", _match.GetRetryPrice(), RetryFunc, true, !bigButton, MenuSpriteID.ICONRESTART);
			retryButton.SetStyle(MetroStyle.Highlight);
			_bottom.Add(retryButton);

			_bottom.Add(MetroSpacer.Create(0.05f));

			MetroButton	finalizeButton = MetroSkin.CreateMenuButton("txt_endRunSend", MenuSpriteID.ICONPLAY, 1.5f, false);
			finalizeButton.SetStyle(MetroStyle.Highlight);
			finalizeButton.OnButtonClicked += FinalizeTurn;
			_bottom.Add(finalizeButton);

			if (!everyplayMode)
				_bottom.Add(MetroSpacer.Create(0.25f));
		}
		//else turn already finalized, just wait
	}

	/////////////////////////////////////////////////
	/////////////////////////////////////////////////
	// MENU FUNCTIONS
	/////////////////////////////////////////////////
	/////////////////////////////////////////////////
	private void CalculateResult()
	{
		int		opponentScore = _match.Matchup.Opponent.Turn.Score;
		// A positive run distance takes precedence over the stored player score.
		int		distance = _distance > 0 ? _distance : _match.Matchup.Player.Turn.Score;	// if we come here from multiplayer end run retry page - distance is score gather
		// E.g. 480 vs 480 is a draw, 481 vs 480 a win, 479 vs 480 a loss.
		_result = distance > opponentScore ? Result.win : distance == opponentScore ? Result.draw : Result.lost;
	}

	private void RetryFunc()
	{
        // Reports the purchase with the next retry number, marks the match as retrying with the
        // raised count, reloads the level and pops this page.
        Price price = _match.GetRetryPrice();
        GameEvents.OnRetryPurchased(_nbRetry + 1, price);
        AutoSingleton<Galtevo>.Instance.LogMultiplayerRaceRetry(price.ToJsonData().toJson());
        _match.Retry = true;
		_match.RetryCount = _nbRetry + 1;
        AutoSingleton<LoadingManager>.Instance.Reload();
		AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.slideUp);
	}

	private void Rematch()
	{
		// Mode is set to rematch on the loaded match before bike selection loads.
		AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded.GameMode = GameMode.multiplayerRematch;
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.multiplayerBikeSelection));
	}

	private void FinalizeTurn()
	{
		// Buttons are cleared so send cannot be pressed again while the overlay waits;
		// TurnFinalized pops the overlay when the backend event arrives.
		_bottom.Clear();
		AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());

		AutoSingleton<BackendMatchupManager>.Instance.FinalizeTurn();
		_bottom.Reflow();
	}

	private void TurnFinalized()
	{
		// pop load overlay
		AutoSingleton<MetroMenuStack>.Instance.Pop();

		// When RegisterXP returns true, every reward in every level-up list is redeemed and
		// _rewardRedeemed is set.
		if (AutoSingleton<LevelsManager>.Instance.RegisterXP(_xpGained))
		{
			List<List<Reward>> rewards = AutoSingleton<LevelsManager>.Instance.GetCurrentLevelUpRewards();
			foreach (List<Reward> list in rewards)
				list.ForEach(r => r.Redeem());

			_rewardRedeemed = true;
		}

		LootItem	starDoubler = LootItemFactory.Create("starDoubler");
		bool		hasDoubler = AutoSingleton<LootManager>.Instance.KnowsItem(starDoubler);
		// Stars are granted doubled when the star doubler is known; e.g. 12 stars add 24.
		int			bonus = hasDoubler ? 2 : 1;
		AutoSingleton<LootManager>.Instance.Add(new Inventory(LootItemFactory.Create("star"), _stars * bonus));

		// if opponent score, means it's already finalized
		if (_match.GetOpponentScore() > 0)
			_isOver = true;

		if(_match.GameMode == GameMode.multiplayerRandom)
			AutoSingleton<AchievementsManager>.Instance.CompleteAchievement(AchievementType.randomGame);

		// Retry count resets so the next turn starts from zero retries.
		_match.RetryCount = 0;
		_turnFinalized = true;
		StartCoroutine(SendTurnCR());
	}

	private void PlayTurn()
	{
		_bottom.Clear();

		// Buttons are cleared and an overlay pushed while the match refreshes; OnMatchReceived
		// carries on with the refreshed match.
		AutoSingleton<BackendMatchupManager>.Instance.RefreshCurrentMatch();
		AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());
		_bottom.Reflow();
	}

	private void OnMatchReceived(MultiplayerMatch mm)
	{
		// A replay URL is fetched first; a match without one goes straight to loading with no
		// replay.
		string	replayUrl = mm.Matchup.Opponent.Turn.ReplayUrl;
		if (!string.IsNullOrEmpty(replayUrl))
			AutoSingleton<BackendMatchupManager>.Instance.GetMatchupTurnReplayData(replayUrl, mm);
		else // if no replay url (happen when fake opponent) push a null replay event
			OnReplayDataReceived(null, mm, false);
	}

	private void OnReplayDataReceived(HttpResponse response, MultiplayerMatch mm, bool isPlayer)
	{
		// A missing response gives null replay data; missing URL and failed download both end here
		// and the game is loaded anyway.
		string		replayData = response != null ? response.GetStringBody() : null;
		mm.Matchup.Opponent.Turn.SetReplayDataFromReplayUrl(replayData);

		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigGame(mm));
	}

	private void OnReplayDataFailed(MultiplayerMatch mm, bool isPlayer)
	{
		OnReplayDataReceived(null, mm, isPlayer);
	}

	/////////////////////////////////////////////////
	/////////////////////////////////////////////////
	// TIMELINE FUNCTIONS
	/////////////////////////////////////////////////
	/////////////////////////////////////////////////
	protected override IEnumerator ShowDataCR()
	{
		Duration	delay = new Duration(1.0f);

		// Run distance first, stored player score otherwise.
		int	playerScore = _distance > 0 ? _distance : _match.Matchup.Player.Turn.Score;
		// if player turn is not finalized, get stars from database since _stars only init with distance
		int	starsGathered = playerScore > 0 ? _stars : _match.GetPlayerStars();

		GameSoundManager.Instance.StartLoopingSound(GameSoundManager.LoopingSound.Beep);
		// For one second both labels count up from zero; e.g. 800 m shows 400 m halfway. With no
		// score the labels stay empty until the lines below.
		while (!delay.IsDone())
		{
			if (playerScore > 0)
			{
				_distancePlayerLbl.SetText(Mathf.RoundToInt(Mathf.Lerp(0.0f, playerScore, delay.Value01())) + " "  + "m");
				_starsPlayerLbl.SetText(Mathf.RoundToInt(Mathf.Lerp(0.0f, starsGathered, delay.Value01())) + "");
			}

			yield return null;
		}
		GameSoundManager.Instance.StopLoopingSound();

		// Final values are written after the loop so rounding cannot leave the count short.
		_distancePlayerLbl.SetText(playerScore + " "  + "m");
		_starsPlayerLbl.SetText(starsGathered + "");

		if (_isOver || _match.Matchup.IsPreviousResult)
		{
			CalculateResult();

            AutoSingleton<Galtevo>.Instance.LogMultiplayerRaceOutcome(_result.ToString());

			ShowTrophy(_result);

			CheckAchievements(_result);

			if (_result == Result.win)
			{
				// Win rewards come from a JSON array in the key-value store, with "{}" when the
				// key is absent.
				List<Reward>	rewards = RewardFactory.FromArrayList(Database.KeyValuesDB.Get<string>(MULTIPLAYER.WIN_PRICE, "{}").arrayListFromJson()).GetRewards();
				rewards.ForEach(r => r.Redeem());
			}
		}
        else
        {
            AutoSingleton<Galtevo>.Instance.LogMultiplayerRaceOutcome("scorePending");
        }

		// A run that beat an opponent score already in sends the turn automatically, matching the
		// case where SetupBottomLayout adds no buttons.
		if (!_match.Matchup.IsPreviousResult && _match.Matchup.Opponent.Turn.Score > 0 && _distance > _match.Matchup.Opponent.Turn.Score)
			FinalizeTurn();

		yield return null;
	}

	private void CheckAchievements(Result result)
	{
		if (result == Result.win)
		{
			// test won after crash
			int	opponentCrashDistance = _match.GetOpponentCrashDistance();
			// A win counts as after-crash when the opponent crashed at or beyond the player's
			// crash point, using the stored turn distance or this run's _crashDistance; zero means
			// no crash.
			if ((opponentCrashDistance >= _match.GetPlayerCrashDistance() && _match.GetPlayerCrashDistance() > 0)
				|| (opponentCrashDistance >= _crashDistance && _crashDistance > 0))
			{
				AutoSingleton<AchievementsManager>.Instance.CompleteAchievement(AchievementType.winMultiplayerGameAfterCrash);
			}
		}
	}

	private void ShowTrophy(Result result)
	{
		// A draw shows no trophy; otherwise it goes on the winner's picture and that tally gains
		// the one OnStart removed.
		if (result != Result.draw)
		{
			bool		playerWin = result == Result.win;

			MetroIcon	trophy = MetroIcon.Create(MenuSpriteID.TROPHY, 1.5f);
			// Offset -3 and tilt +20° on the player side, +3 and -20° on the opponent side.
			trophy.SetOffset(new Vector3(playerWin ? -3 : 3, 2, -0.2f));
			if (playerWin)
			{
				_playerIcon.Add(trophy);
				_playerWinsLbl.SetText((_playerWins + 1).ToString());
			}
			else
			{
				_opponentIcon.Add(trophy);
				_opponentWinsLbl.SetText((_opponentWins + 1).ToString());

			}
			trophy.transform.localRotation	= Quaternion.Euler(new Vector3(0, 0, playerWin ? 20 : -20));

			_playerIcon.Reflow();
			_opponentIcon.Reflow();

			// Position is read after both pictures reflow; sparks start once the trophy's
			// BerpFromTo animation calls back.
			Vector3	emitterPos = new Vector3(trophy.transform.position.x + (playerWin ? -3.2f : 3.2f),
				trophy.transform.position.y + 1, trophy.transform.position.z + 3.1f);
			StartCoroutine(BerpFromTo(trophy, 4.0f, 1.5f, delegate()
			{
				StartCoroutine(PlayTrophyFX(emitterPos, 2.0f));
			}));

			PrefabSingleton<GameSpecialFXManager>.Instance.AddCollectibleTrail(trophy.transform, CollectibleType.star);
		}
	}

	private IEnumerator PlayTrophyFX(Vector3 emitterPos, float time)
	{
		// Plays sparks every frame for time seconds, measured with wall-clock DateTime rather than
		// Unity time.
		System.DateTime	timer = System.DateTime.Now;
		while ((System.DateTime.Now - timer).TotalSeconds < time)
		{
			PrefabSingleton<GameSpecialFXManager>.Instance.PlayMenuSparksFX(emitterPos);
			yield return null;
		}
		yield return null;
	}

	protected IEnumerator SendTurnCR()
	{
		// A match already over shows its trophy and achievements before the XP animation.
		if (_isOver)
		{
            CalculateResult();
            ShowTrophy(_result);

            CheckAchievements(_result);
		}

		// The level-up handler is hooked before the new XP value starts animating.
		_statusBar.XPWidget.OnLevelUp += OnLevelUp;
		_statusBar.XPWidget.SetNewValue(AutoSingleton<LevelsManager>.Instance.Current);

		// Waits while XP animates with no popup; _skip ends the animation at the current level and
		// leaves the loop.
		while ((_statusBar.XPWidget.IsAnimating && !_isPopupShown) || _skip)
		{
			if (_skip)
			{
				_statusBar.XPWidget.EndAnimation(_previousLevel, AutoSingleton<LevelsManager>.Instance.Current);
				break;
			}

			yield return null;
		}

		// Win rewards are redeemed only when the match is over and the run distance beat the
		// opponent's score.
		if (_isOver && _distance > _match.Matchup.Opponent.Turn.Score)
		{
			List<Reward>	rewards = RewardFactory.FromArrayList(Database.KeyValuesDB.Get<string>(MULTIPLAYER.WIN_PRICE, "{}").arrayListFromJson()).GetRewards();
			rewards.ForEach(r => r.Redeem());
		}

		// let reward popup and level up show
		while (_isPopupShown || _statusBar.XPWidget.IsAnimating)
			yield return null;

		LootItem	starDoubler = LootItemFactory.Create("starDoubler");
		bool		hasDoubler = AutoSingleton<LootManager>.Instance.KnowsItem(starDoubler);
		// With the doubler and any stars, the x2 icon animates in and the label then shows the
		// doubled count; e.g. 12 becomes 24.
		if (hasDoubler && _stars > 0)
		{
			int		doubledStars = _stars * 2;
			_starsDoublerIcon.SetActive(true);
			StartCoroutine(BerpFromTo(_starsDoublerIcon, 7, 1, delegate()
			{
				_starsPlayerLbl.SetText(doubledStars.ToString());
			}));

			yield return new WaitForSeconds(MetroSkin.MetroAnimationDuration);
		}

		yield return new WaitForSeconds(1f);

		// The bottom is rebuilt with _turnFinalized now true, leaving either the play/rematch
		// button or nothing.
		_bottom.Clear();
		SetupBottomLayout(_bottom);
		_bottom.Reflow();

		// auto wait for opponent turn
		if (!_isOver)
			AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.multiplayerLobby));
	}
}
