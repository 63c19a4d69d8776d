/*
 * Builds the pause screen for a multiplayer race: the multiplayer banner with two fanned flags,
 * the opponent's losses and wins, and both players' pictures and names, all read from the loaded
 * match. The bike button gives way to a spacer, and a paid retry is offered only while the matchup
 * is pending and not a previous result. Retry marks the match as retrying, ends game recording,
 * resumes and reloads the level, and _retrying keeps a second press from repeating that.
 */
using UnityEngine;

public class MetroMenuMultiplayerPause : MetroMenuPause
{
	/// <summary>
	/// Set by the first Retry and never cleared here, so later presses on this page do nothing.
	/// </summary>
	private bool	_retrying;

	protected override void FillMiddleSection(ref MetroLayout middle)
	{
		MultiplayerMatch	mm = AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded;
		// Banner and player split are added to the page itself, not to the middle layout.
		MetroLayout	banner = MetroLayout.Create(Direction.horizontal);
		Add(banner);

		MetroIcon	bannerIcon = MetroIcon.Create(GameSpriteID.BANNERMULTIPLAYER, 2.0f);
		bannerIcon.SetOffset(new Vector3(0.0f, -3.0f, 0.0f));
		banner.Add(bannerIcon);

		MetroIcon	leftFlag = MetroIcon.Create(GameSpriteID.BANNERMULTIPLAYERFLAG, 2.0f);
		// Both flags share one offset; they are rotated ±45° and the right one mirrored with an x
		// scale of -1.
		leftFlag.SetOffset(new Vector3(-10.0f, 11.0f, 0.25f));
		bannerIcon.Add(leftFlag);
		leftFlag.transform.localRotation	= Quaternion.Euler(new Vector3(0.0f, 0.0f, 45.0f));

		MetroIcon	rightFlag = MetroIcon.Create(GameSpriteID.BANNERMULTIPLAYERFLAG, 2.0f);
		rightFlag.SetOffset(new Vector3(-10.0f, 11.0f, 0.25f));
		bannerIcon.Add(rightFlag);
		rightFlag.transform.localRotation	= Quaternion.Euler(new Vector3(0.0f, 0.0f, -45.0f));
		rightFlag.transform.localScale		= new Vector3(-1.0f, 1.0f, 1.0f);

		middle.Add(MetroSpacer.Create(0.175f));

		MetroLayout	score = MetroLayout.Create(Direction.horizontal);
		score.SetMass(0.25f);
		middle.Add(score);

		// The left label shows the opponent's losses and the right one their wins.
		string		lossesStr = mm.Matchup.Opponent.TotalLosses.ToString();
		MetroLabel	opponentLossesLbl = MetroLabel.Create(lossesStr);
		opponentLossesLbl.SetMass(0.45f);
		opponentLossesLbl.SetOffset(new Vector3(-0.2f, 5, 0));
		opponentLossesLbl.SetAlignment(MetroAlign.Right);
		// Four or more digits switch to the smaller font.
		opponentLossesLbl.SetFont(lossesStr.Length > 3 ? MetroSkin.FontBig : MetroSkin.FontVeryBig);
		opponentLossesLbl.AddOutline();
		score.Add(opponentLossesLbl);

		MetroIcon vs = MetroIcon.Create(GameSpriteID.VS, 1.75f);
		vs.SetMass(0.1f);
		vs.SetOffset(new Vector3(0, -2.0f, 0));
		score.Add(vs);

		string 		winsStr = mm.Matchup.Opponent.TotalWins.ToString();
		MetroLabel	opponentWinsLbl = MetroLabel.Create(winsStr);
		opponentWinsLbl.SetMass(0.45f);
		opponentWinsLbl.SetOffset(new Vector3(0.3f, 5, 0));
		opponentWinsLbl.SetAlignment(MetroAlign.Left);
		opponentWinsLbl.SetFont(winsStr.Length > 3 ? MetroSkin.FontBig : MetroSkin.FontVeryBig);
		opponentWinsLbl.AddOutline();
		score.Add(opponentWinsLbl);

		middle.Add(MetroSpacer.Create(0.375f));

		//horizontal split between players
		MetroLayout	separator = MetroLayout.Create(Direction.vertical);
		Add(separator);

		separator.Add(MetroSpacer.Create(0.4f));

		MetroLayout	players = MetroLayout.Create(Direction.horizontal);
		players.SetMass(0.45f);
		separator.Add(players);

		MetroLayout	subPart = MetroLayout.Create(Direction.vertical);
		players.Add(subPart);

		MetroIcon	playerIcon = MetroWidgetPlayerPicture.Create(mm.PlayerInfo, 6.8f, PictureSize.big);
		playerIcon.SetMass(0.40f);
		subPart.Add(playerIcon);

		MetroLabel	text = MetroLabel.Create("txt_endRunYou");
		text.SetMass(0.15f);
		text.SetFont(MetroSkin.FontSmall);
		text.AddOutline();
		subPart.Add(text);

		subPart.Add(MetroSpacer.Create(0.25f));

		subPart = MetroLayout.Create(Direction.vertical);
		players.Add(subPart);

		MetroIcon	opponentIcon = MetroWidgetPlayerPicture.Create(mm.OpponentInfo, 6.8f, PictureSize.big);
		opponentIcon.SetMass(0.40f);
		subPart.Add(opponentIcon);

		// Opponent's display name, or the pending text key when there is no opponent info yet.
		text = MetroLabel.Create(mm.OpponentInfo != null ? mm.OpponentInfo._displayName : "txt_endRunPendingOpponent");
		text.SetMass(0.15f);
		text.SetFont(MetroSkin.FontSmall);
		text.AddOutline();
		subPart.Add(text);

		subPart.Add(MetroSpacer.Create(0.25f));

		separator.Add(MetroSpacer.Create(0.2f));
	}

	protected override void AddBikeButton(ref MetroLayout bottom )
	{
		// A spacer takes the place of the bike button.
		bottom.Add(MetroSpacer.Create(0.125f));
	}

	protected override void AddRetryButton(ref MetroLayout bottom )
	{
		MultiplayerMatch	mm = AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded;
		// Retry is offered only on a pending matchup that is not a previous result; other states
		// get a spacer.
		if (mm.Matchup.State == MatchupState.PENDING && !mm.Matchup.IsPreviousResult)
		{
			MetroButtonBuy	retryButton = MetroButtonBuy.Create("txt_endRunRetry", AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded.GetRetryPrice(), Retry);
			retryButton.SetMass(0.2f);
			bottom.Add(retryButton);
		}
		else
			bottom.Add(MetroSpacer.Create(0.125f));
	}

	private void Retry()
	{
		if (!_retrying)
		{
			MultiplayerMatch	match = AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded;
			match.Retry = true;
			// One above the larger of the local and stored retry counts; e.g. local 1 and stored 2
			// give 3.
			match.RetryCount = Mathf.Max(match.RetryCount, match.GetPlayerRetryCount()) + 1;

			// Recording is ended with null and 0 before the game resumes and the level reloads.
			GameEvents.OnGameRecordEnd(null, 0);

			AutoSingleton<PauseManager>.Instance.Resume();
			AutoSingleton<LoadingManager>.Instance.Reload();
			_retrying = true;
		}
	}
}
