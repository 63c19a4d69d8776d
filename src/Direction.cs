namespace PolyGeom2D
{
	/// <summary>
	/// The game names it bare: Game.csproj imports PolyGeom2D for every file.
	/// </summary>
	public enum Direction
	{
		horizontal,
		vertical
	}
}
