/*
 * Shows the pause menu for a singleplayer run. The middle section shows the bike's current
 * missions, and the bottom holds bike-change and retry buttons. Each button asks for confirmation
 * through a progress-lost popup. Yes resumes the game, ends the game record with 0, unregisters
 * the bike's mission events, then either loads bike selection or reloads. No just pops the popup.
 * Setup stores the bike that the mission panel and both confirm actions read.
 */
using System;
using UnityEngine;

public class MetroMenuSingleplayerPause : MetroMenuPause
{
	private Bike _bike;

	public MetroMenuSingleplayerPause Setup(Bike bike)
	{
		this._bike = bike;
		return this;
	}

	protected override void FillMiddleSection(ref MetroLayout middle)
	{
		// Built from the missions and stamp count as they stand mid-run, with the last flag false,
		// unlike the end-run panel.
		MetroPanelMissions metroPanelMissions = MetroPanelMissions.Create(this._bike.CurrentMissions, this._bike, MissionManager.GetStampCount(), false);
		metroPanelMissions.SetMass(0.6f);
		metroPanelMissions.SetPadding(20f, 1f);
		middle.Add(metroPanelMissions);
		middle.Add(MetroSpacer.Create(0.2f));
	}

	protected override void AddBikeButton(ref MetroLayout bottom)
	{
		bottom.Add(MetroSpacer.Create(0.025f));
		MetroButton metroButton = MetroButton.Create();
		metroButton.SetMass(0.15f);
		metroButton.OnButtonClicked += delegate
		{
			MetroPopupYesNoLater popup = MetroMenuPage.Create<MetroPopupYesNoLater>().Setup("txt_popupProgressLostTitle", "txt_popupProgressLostMsg", "txt_continue", MenuSpriteID.ICONHOME, "txt_cancel", MenuSpriteID.ICONPLAY, true, null);
			// Confirming leaves the run: the game resumes and the record ends with 0 before bike
			// selection loads.
			popup.OnButtonYes(delegate
			{
				AutoSingleton<PauseManager>.Instance.Resume();
				GameEvents.OnGameRecordEnd(this._bike, 0);
				AutoSingleton<MissionManager>.Instance.UnRegisterGameEvents(this._bike);
				AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.singlePlayerBikeSelection), false);
			});
			// Cancel only pops the popup, leaving the pause menu open.
			popup.OnButtonNo(delegate
			{
				AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			});
			AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
		};
		metroButton.Add(MetroIcon.Create(MenuSpriteID.ICONCHANGEBIKE, 1.7f));
		bottom.Add(metroButton);
	}

	protected override void AddRetryButton(ref MetroLayout bottom)
	{
		MetroButton metroButton = MetroButton.Create();
		metroButton.SetMass(0.15f);
		metroButton.OnButtonClicked += delegate
		{
			MetroPopupYesNoLater popup = MetroMenuPage.Create<MetroPopupYesNoLater>().Setup("txt_popupProgressLostTitle", "txt_popupProgressLostMsg", "txt_continue", MenuSpriteID.ICONHOME, "txt_cancel", MenuSpriteID.ICONPLAY, true, null);
			popup.OnButtonYes(new Action(this.Retry));
			popup.OnButtonNo(delegate
			{
				AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			});
			AutoSingleton<MetroMenuStack>.Instance.Push(popup, MetroAnimation.popup);
		};
		metroButton.Add(MetroIcon.Create(MenuSpriteID.ICONRESTART, 1.7f));
		bottom.Add(metroButton);
	}

	/// <summary>
	/// Does the same bookkeeping as the bike button, but unregisters the mission events before
	/// resuming, then reloads the level.
	/// </summary>
	private void Retry()
	{
		AutoSingleton<MissionManager>.Instance.UnRegisterGameEvents(this._bike);
		AutoSingleton<PauseManager>.Instance.Resume();
		GameEvents.OnGameRecordEnd(this._bike, 0);
		AutoSingleton<LoadingManager>.Instance.Reload();
	}
}
