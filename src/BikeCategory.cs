/// <summary>
/// Bike categories; invalid, at -1, sits outside the real ones.
/// </summary>
public enum BikeCategory
{
	invalid = -1,
	motocross,
	scooter,
	speed,
	touring
}
