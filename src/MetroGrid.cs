using UnityEngine;

/// <summary>
/// Lays its children out in a grid of columns by rows, filling each row from the left, top row
/// first.
/// </summary>
public class MetroGrid : MetroWidget
{
	private int _columns;
	private int _rows;

	public static MetroGrid Create(int columns, int rows)
	{
		MetroGrid grid = new GameObject(typeof(MetroGrid).ToString()).AddComponent<MetroGrid>();
		grid._columns = columns;
		grid._rows = rows;
		return grid;
	}

	public override void LayoutChilds()
	{
		float width = _childsZone.width / _columns;
		float height = _childsZone.height / _rows;
		for (int i = 0; i < _childs.Count; i++)
		{
			float x = _childsZone.x + (i % _columns) * width;
			float y = _childsZone.y + _childsZone.height - (i / _columns + 1) * height;
			LayoutChild(_childs[i], new Rect(x, y, width, height));
		}
	}
}
