using UnityEngine;

/// <summary>
/// Splits its zone among its children along a direction, each as wide (or tall) as its share of
/// the total mass. Horizontal goes left to right, vertical top to bottom.
/// </summary>
public class MetroLayout : MetroWidget
{
	protected Direction _direction;

	public static MetroLayout Create(Direction direction)
	{
		return Create(typeof(MetroLayout).ToString(), direction);
	}

	public static MetroLayout Create(string name, Direction direction)
	{
		GameObject go = new GameObject(name);
		MetroLayout layout = go.AddComponent<MetroLayout>();
		layout._direction = direction;
		return layout;
	}

	public override MetroLayout SetMass(float mass)
	{
		base.SetMass(mass);
		return this;
	}

	public void Refresh()
	{
		Reflow();
	}

	public override void LayoutChilds()
	{
		float totalMass = 0f;
		foreach (MetroWidget child in _childs)
		{
			totalMass += child.Mass;
		}

		float start = 0f;
		foreach (MetroWidget child in _childs)
		{
			float share = totalMass > 0f ? child.Mass / totalMass : 0f;
			Rect slot;
			if (_direction == Direction.horizontal)
			{
				float width = _childsZone.width * share;
				slot = new Rect(_childsZone.x + start, _childsZone.y, width, _childsZone.height);
				start += width;
			}
			else
			{
				float height = _childsZone.height * share;
				start += height;
				slot = new Rect(_childsZone.x, _childsZone.y + _childsZone.height - start, _childsZone.width, height);
			}
			LayoutChild(child, slot);
		}
	}
}
