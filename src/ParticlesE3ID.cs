/// <summary>
/// Holds thirteen string keys under "ParticlesE3/", all lowercase after the slash: leaf 1 to 4,
/// mushroom 1 to 4 and wood 1 to 5, each number appended straight to its name without padding, as
/// in "ParticlesE3/leaf3".
/// </summary>
public class ParticlesE3ID
{
	public static string LEAF1 = "ParticlesE3/leaf1";

	public static string LEAF2 = "ParticlesE3/leaf2";

	public static string LEAF3 = "ParticlesE3/leaf3";

	public static string LEAF4 = "ParticlesE3/leaf4";

	public static string MUSHROOM1 = "ParticlesE3/mushroom1";

	public static string MUSHROOM2 = "ParticlesE3/mushroom2";

	public static string MUSHROOM3 = "ParticlesE3/mushroom3";

	public static string MUSHROOM4 = "ParticlesE3/mushroom4";

	public static string WOOD1 = "ParticlesE3/wood1";

	public static string WOOD2 = "ParticlesE3/wood2";

	public static string WOOD3 = "ParticlesE3/wood3";

	public static string WOOD4 = "ParticlesE3/wood4";

	public static string WOOD5 = "ParticlesE3/wood5";
}
