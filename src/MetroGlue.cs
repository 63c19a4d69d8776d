using UnityEngine;

/// <summary>
/// A layout made as a component of its own widget, whose flow is set once its children are in.
/// </summary>
public class MetroGlue : MetroLayout
{
	public static new MetroGlue Create(Direction direction)
	{
		MetroGlue glue = new GameObject(typeof(MetroGlue).ToString()).AddComponent<MetroGlue>();
		glue._direction = direction;
		return glue;
	}

	public void SetFlow(Direction direction)
	{
		_direction = direction;
	}
}
