/// <summary>
/// The page over the playback of a round's two turns: the riders race as ghosts, and Skip goes
/// straight to the results. There is no bike to meter, so the meters stay hidden.
/// </summary>
public class MultiplayerResultsHud : Hud
{
	protected override MetroLayout CreateCenterLayout()
	{
		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		layout.Add(MetroSpacer.Create(6f));
		MetroButton skip = MetroSkin.CreateMenuButton("txt_endRunSkip", MenuSpriteID.ICONPLAY, 1.5f, false);
		skip.OnButtonClicked += () => AutoSingleton<MultiplayerResultsManager>.Instance.StopShow();
		layout.Add(skip);
		return layout;
	}

	protected override MetroSpacer CreateMetersSpacer()
	{
		MetroSpacer spacer = MetroSpacer.Create();
		for (int i = 0; i < _meters.Length; i++)
		{
			_meters[i] = MetroWidgetMeter.Create(null, MetroSkin.Slice9StatsMeterFill);
			spacer.Add(_meters[i]);
		}
		spacer.SetActive(false);
		return spacer;
	}

	protected override MetroLayout CreateRightLayout()
	{
		MetroLayout right = MetroLayout.Create(Direction.vertical);
		right.Add(MetroSpacer.Create());
		return right;
	}

	protected override MetroMenuPage CreatePauseMenu()
	{
		return MetroMenuPage.Create<MetroMenuMultiplayerPause>();
	}
}
