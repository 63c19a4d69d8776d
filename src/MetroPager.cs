using UnityEngine;

/// <summary>
/// Its children are pages side by side, each as large as the pager; the current one is in view
/// and the strip slides to it when it changes.
/// </summary>
public class MetroPager : MetroWidget
{
	private const float SlideSpeed = 4f;

	private int _currentPage;
	private float _scroll;

	public int CurrentPage
	{
		get { return _currentPage; }
		set { _currentPage = value; }
	}

	public int PageCount
	{
		get { return _childs.Count; }
	}

	public static MetroPager Create(string name)
	{
		return new GameObject(name).AddComponent<MetroPager>();
	}

	/// <summary>
	/// One page forward or back; it stops at either end.
	/// </summary>
	public void ChangePage(bool next)
	{
		CurrentPage = Mathf.Max(0, System.Math.Min(CurrentPage + (next ? 1 : -1), PageCount - 1));
	}

	public override void LayoutChilds()
	{
		for (int i = 0; i < _childs.Count; i++)
		{
			Rect slot = new Rect(_childsZone.x + (i - _scroll) * _childsZone.width, _childsZone.y, _childsZone.width, _childsZone.height);
			LayoutChild(_childs[i], slot);
		}
	}

	public void Update()
	{
		if (_scroll != _currentPage)
		{
			float step = SlideSpeed * Time.deltaTime;
			_scroll = Mathf.Abs(_currentPage - _scroll) <= step ? _currentPage : _scroll + (_currentPage > _scroll ? step : -step);
			LayoutChilds();
		}
	}
}
