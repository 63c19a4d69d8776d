/// <summary>
/// A layout made as a component of its own widget, whose flow is set once its children are in.
/// </summary>
public class MetroGlue : MetroLayout
{
	public void SetFlow(Direction direction)
	{
		_direction = direction;
	}
}
