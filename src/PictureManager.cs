/// <summary>
/// The players' profile pictures, by user id and platform. No picture is fetched, so the caller
/// shows the guest icon.
/// </summary>
public static class PictureManager
{
	public static MetroIcon GetPicture(string userID, SocialPlatform platform, PictureSize size, float pictureSize)
	{
		return null;
	}
}
