/// <summary>
/// The players' profile pictures. The sign-in stand-ins serve none, so every player shows the
/// guest icon.
/// </summary>
public static class PictureManager
{
	public static MetroIcon GetPicture(string userID, SocialPlatform platform, PictureSize size, float pictureSize)
	{
		return null;
	}
}
