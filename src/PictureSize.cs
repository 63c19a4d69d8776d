/// <summary>
/// The two picture sizes: small is 0 and big is 1.
/// </summary>
public enum PictureSize
{
	small,
	big
}
