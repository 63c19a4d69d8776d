/// <summary>
/// Holds nine string keys under "ParticlesE1/": mushroom entries numbered 1 to 4 and wood entries
/// numbered 1 to 5, all lowercase after the slash.
/// </summary>
public class ParticlesE1ID
{
	public static string MUSHROOM1 = "ParticlesE1/mushroom1";

	public static string MUSHROOM2 = "ParticlesE1/mushroom2";

	public static string MUSHROOM3 = "ParticlesE1/mushroom3";

	public static string MUSHROOM4 = "ParticlesE1/mushroom4";

	public static string WOOD1 = "ParticlesE1/wood1";

	public static string WOOD2 = "ParticlesE1/wood2";

	public static string WOOD3 = "ParticlesE1/wood3";

	public static string WOOD4 = "ParticlesE1/wood4";

	public static string WOOD5 = "ParticlesE1/wood5";
}
