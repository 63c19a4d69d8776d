/// <summary>
/// Holds one bike's settings as a plain value type: identity and display strings, category, price,
/// physics tuning, ability ratings, license and head angle limits. Invalid is a shared sentinel
/// with empty strings, invalid category and license, and a magnet reach of 5, while its other
/// numeric fields stay zero.
/// </summary>
public struct BikeConfig
{
    public static BikeConfig Invalid = new BikeConfig { BikeID = string.Empty, DefaultPaintJobID = string.Empty, Prefab = string.Empty, DisplayName = string.Empty, Description = string.Empty, Category = BikeCategory.invalid, MagnetReach = 5.0f, LicenseID = LicenseID.Invalid };

    public string		BikeID;
    public string		DefaultPaintJobID;
    public string 		Prefab;
    public string 		DisplayName;
    public string 		Description;
    public BikeCategory Category;
    public Price		Price;
	public float 		Mass;
	public float 		SuspensionDistance;
	public float 		SuspensionSpring;
	public float 		SuspensionDamper;
	public float 		MaxSpeed;
	public float		MagnetReach;
	public int			Gas;
	public int			Flip;
	public int			Speed;
	public int			Boost;
	public int			Slam;
    public LicenseID    LicenseID;
    public float		HeadMinAngle;
    public float		HeadMaxAngle;
    public float		HeadTargetAngle;

    /// True if this config is enabled, false if it should be unavailable to the player.
    public bool			Enabled;
}
