/// <summary>
/// The free-stuff buttons, which play a rewarded video.
/// </summary>
public static class FreeStuffUIHandler
{
	/// <summary>
	/// Null while no video is ready to play.
	/// </summary>
	public static MetroButton GetFreeStuffStoreButton()
	{
		if (!VideoAds.IsVideoReady())
		{
			return null;
		}
		MetroButton button = MetroButton.Create("txt_freeStuff");
		button.OnButtonClicked += VideoAds.ShowVideo;
		return button;
	}

	public static MetroButton GetFreeStuffPlayMenuButton()
	{
		return GetFreeStuffStoreButton();
	}
}
