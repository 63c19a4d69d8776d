using System;
using UnityEngine;

/// <summary>
/// A match of the lobby as a row: the opponent, and the player's move. A match on the player's
/// turn, or finished, opens through the backend behind the loading overlay; a finished one can
/// also be deleted.
/// </summary>
public class MetroPanelMatchEntry : MetroWidget
{
	public static MetroPanelMatchEntry Create(MultiplayerMatch match, Action<MultiplayerMatch> onDelete)
	{
		MetroPanelMatchEntry entry = new GameObject(typeof(MetroPanelMatchEntry).ToString()).AddComponent<MetroPanelMatchEntry>();
		MetroLayout layout = MetroLayout.Create(Direction.horizontal);
		entry.Add(layout);
		layout.Add(MetroWidgetPlayerPicture.Create(match.OpponentInfo, 2.75f, PictureSize.small)).SetMass(0.3f);
		layout.Add(MetroLabel.Create(match.OpponentInfo != null ? match.OpponentInfo._displayName : "txt_endRunPendingOpponent").SetAlignment(MetroAlign.Left));
		bool over = match.Matchup.State == MatchupState.OVER;
		if (over || match.IsPlayableForPlayer())
		{
			MetroButton play = MetroButton.Create(over ? "txt_play" : "txt_endRunPlayTurn");
			play.OnButtonClicked += () =>
			{
				AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());
				AutoSingleton<BackendMatchupManager>.Instance.GetMatch(match.Url, () => AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.fadepop));
			};
			layout.Add(play).SetMass(0.5f);
		}
		else
		{
			layout.Add(MetroLabel.Create("txt_endRunWaitingOpponentTurn")).SetMass(0.5f);
		}
		if (over)
		{
			MetroButton delete = MetroButton.Create("txt_lobbyDelete");
			delete.OnButtonClicked += () =>
			{
				AutoSingleton<BackendMatchupManager>.Instance.DeleteMatch(match);
				onDelete(match);
			};
			layout.Add(delete).SetMass(0.3f);
		}
		return entry;
	}
}
