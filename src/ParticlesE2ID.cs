/// <summary>
/// Holds eleven string keys under "ParticlesE2/", all lowercase after the slash: leaf 1 and 2,
/// mushroom 1 to 4 and wood 1 to 5, adding two leaf entries to the mushroom and wood set of
/// ParticlesE1ID.
/// </summary>
public class ParticlesE2ID
{
	public static string LEAF1 = "ParticlesE2/leaf1";

	public static string LEAF2 = "ParticlesE2/leaf2";

	public static string MUSHROOM1 = "ParticlesE2/mushroom1";

	public static string MUSHROOM2 = "ParticlesE2/mushroom2";

	public static string MUSHROOM3 = "ParticlesE2/mushroom3";

	public static string MUSHROOM4 = "ParticlesE2/mushroom4";

	public static string WOOD1 = "ParticlesE2/wood1";

	public static string WOOD2 = "ParticlesE2/wood2";

	public static string WOOD3 = "ParticlesE2/wood3";

	public static string WOOD4 = "ParticlesE2/wood4";

	public static string WOOD5 = "ParticlesE2/wood5";
}
