/// <summary>
/// The HUD's meters, of which one shows at a time: gas, or the boost that is on.
/// </summary>
public enum Meters
{
	gas,
	nitro,
	megaBoost
}
