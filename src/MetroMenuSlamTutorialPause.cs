/*
 * Shows the pause menu for the slam tutorial, with an empty middle section. Its buttons resume the
 * game and leave at once, either to bike selection or by reloading, with no confirmation and no
 * mission or record bookkeeping.
 */
using UnityEngine;

public class MetroMenuSlamTutorialPause : MetroMenuPause
{
	protected override void FillMiddleSection(ref MetroLayout middle)
	{
		middle.Add(MetroSpacer.Create(0.8f));
	}

	protected override void AddBikeButton(ref MetroLayout bottom)
	{
		bottom.Add(MetroSpacer.Create(0.025f));
		MetroButton metroButton = MetroButton.Create();
		metroButton.SetMass(0.15f);
		metroButton.OnButtonClicked += delegate
		{
			// Resumes before loading, as the singleplayer pause menu does.
			AutoSingleton<PauseManager>.Instance.Resume();
			AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.singlePlayerBikeSelection), false);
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
			// Resumes and reloads the level directly, with no confirmation popup.
			AutoSingleton<PauseManager>.Instance.Resume();
			AutoSingleton<LoadingManager>.Instance.Reload();
		};
		metroButton.Add(MetroIcon.Create(MenuSpriteID.ICONRESTART, 1.7f));
		bottom.Add(metroButton);
	}
}
