// Stand-in for the rewarded-video network behind the free-stuff buttons. There is no ad network
// here: no video is ever ready.
public static class VideoAds
{
	public static bool IsVideoReady()
	{
		return false;
	}

	public static void ShowVideo()
	{
	}
}
