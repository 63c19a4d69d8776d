/*
 * Shared base for pause screens. OnStart lays out a status row, a middle section with a title, and
 * a bottom row of sound, music, bike, retry, spacer and resume buttons. Subclasses supply the
 * middle content and the bike and retry buttons through the abstract hooks, which OnStart calls
 * once each in that order. OnFocus pauses the game whenever this page gains focus and the game is
 * not already paused.
 */
using UnityEngine;

public abstract class MetroMenuPause : MetroMenuPage
{
	private MetroButtonToggle _soundBtn;
	private MetroButtonToggle _musicBtn;
	
	/// <summary>
	/// Layouts are passed by ref, so an override can swap the reference. A replaced bottom layout
	/// would receive the spacer and resume button, while the original layout stays in mainLayout.
	/// </summary>
	protected abstract void FillMiddleSection(ref MetroLayout middle);
	protected abstract void AddBikeButton(ref MetroLayout bottom);
	protected abstract void AddRetryButton(ref MetroLayout bottom);
	
	protected override void OnStart()
	{
		MetroLayout mainLayout = MetroLayout.Create(Direction.vertical);
		Add(mainLayout);
		MetroLayout statusRow = MetroLayout.Create(Direction.horizontal);
		statusRow.SetMass(0.1f);
		mainLayout.Add(statusRow);
		statusRow.Add(MetroStatusBar.Create(AutoSingleton<LevelsManager>.Instance.Current, false, false));
		MetroLayout middle = MetroLayout.Create(Direction.vertical);
		middle.SetMass(0.7f);
		mainLayout.Add(middle);
		MetroLabel title = MetroLabel.Create("txt_pauseTitle", null);
		title.SetMass(0.2f);
		title.SetStyle(MetroStyle.CenteredTitle);
		middle.Add(title);
		this.FillMiddleSection(ref middle);
		MetroLayout bottom = MetroLayout.Create(Direction.horizontal);
		bottom.SetMass(0.15f);
		mainLayout.Add(bottom);
		PersistenceManager pm = AutoSingleton<PersistenceManager>.Instance;
		// Unlike the options page, these toggles return only an icon, with no label.
		this._soundBtn = MetroButtonToggle.Create(pm.SoundsVolume == 1, delegate(bool on)
		{
			pm.SoundsVolume = (on ? 1 : 0);
			PrefabSingleton<GameSoundManager>.Instance.RefreshVolume();
			if (this._soundBtn != null)
			{
				this._soundBtn.SetStyle(on ? MetroStyle.Default : MetroStyle.Locked);
			}
			return MetroIcon.Create(on ? MenuSpriteID.ICONSOUNDSON : MenuSpriteID.ICONSOUNDSOFF, 1.7f);
		}, null, null);
		this._soundBtn.SetMass(0.15f);
		this._soundBtn.SetStyle((pm.SoundsVolume == 1) ? MetroStyle.Default : MetroStyle.Locked);
		bottom.Add(this._soundBtn);
		this._musicBtn = MetroButtonToggle.Create(pm.MusicVolume == 1, delegate(bool on)
		{
			pm.MusicVolume = (on ? 1 : 0);
			PrefabSingleton<MusicManager>.Instance.RefreshVolume();
			if (this._musicBtn != null)
			{
				this._musicBtn.SetStyle(on ? MetroStyle.Default : MetroStyle.Locked);
			}
			return MetroIcon.Create(on ? MenuSpriteID.ICONMUSICON : MenuSpriteID.ICONMUSICOFF, 1.7f);
		}, null, null);
		this._musicBtn.SetMass(0.15f);
		this._musicBtn.SetStyle((pm.MusicVolume == 1) ? MetroStyle.Default : MetroStyle.Locked);
		bottom.Add(this._musicBtn);
		this.AddBikeButton(ref bottom);
		this.AddRetryButton(ref bottom);
		bottom.Add(MetroSpacer.Create(0.025f));
		MetroButton resume = MetroSkin.CreateMenuButton("txt_resume", MenuSpriteID.ICONPLAY, 1.7f, false);
		resume.SetStyle(MetroStyle.Highlight);
		resume.SetMass(0.3f);
		// French labels get an alignment offset of 1; every other language gets 0.
		resume.Label.AlignmentOffset = ((AutoSingleton<PersistenceManager>.Instance.Language != Language.french) ? 0f : 1f);
		resume.OnButtonClicked += delegate
		{
			// The page is popped before the game resumes, and without animation, so resuming never
			// overlaps with a closing transition.
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.none);
			AutoSingleton<PauseManager>.Instance.Resume();
		};
		bottom.Add(resume);
		base.OnStart();
	}

	public override void OnFocus()
	{
		if (!AutoSingleton<PauseManager>.Instance.IsPaused())
		{
			AutoSingleton<PauseManager>.Instance.Pause();
		}
		base.OnFocus();
	}
}
