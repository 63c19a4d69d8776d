/// <summary>
/// Game languages, matching the English and French icons among the menu sprites.
/// </summary>
public enum Language
{
	english,
	french
}
