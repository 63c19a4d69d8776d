/// <summary>
/// The licences in the order the player earns them; code compares them by that order.
/// </summary>
public enum LicenseID
{
	Invalid = -1,
	License1 = 1,
	License2 = 2,
	License3 = 3,
	License4 = 4,
	License5 = 5,
	LicenseMax = License5
}
