using System;
using UnityEngine;

/// <summary>
/// A list that scrolls along its direction. Each child is a visibleCount-th of the zone long, and
/// the list is moved so that the focused child is in view, then on by PullOffset.
/// </summary>
public class MetroSlider : MetroWidget
{
	protected Direction _direction;
	protected float _visibleCount;
	private int _first;
	private bool _dragging;
	private float _dragStart;
	private float _dragOffset;

	/// <summary>
	/// Raised when the player drags the list on past its start, to have it updated.
	/// </summary>
	public event Action OnPull;

	public float PullOffset { get; set; }

	/// <summary>
	/// How long one child is along the list.
	/// </summary>
	public float ChildHeight
	{
		get { return (_direction == Direction.horizontal ? _childsZone.width : _childsZone.height) / _visibleCount; }
	}

	public static MetroSlider Create(Direction direction, float visibleCount)
	{
		MetroSlider slider = new GameObject(typeof(MetroSlider).ToString()).AddComponent<MetroSlider>();
		slider._direction = direction;
		slider._visibleCount = visibleCount;
		return slider;
	}

	public void Focus(MetroWidget child)
	{
		int index = _childs.IndexOf(child);
		if (index < _first)
		{
			_first = index;
		}
		else if (index >= _first + (int)_visibleCount)
		{
			_first = index - (int)_visibleCount + 1;
		}
		LayoutChilds();
	}

	public override void LayoutChilds()
	{
		bool horizontal = _direction == Direction.horizontal;
		float step = ChildHeight;
		for (int i = 0; i < _childs.Count; i++)
		{
			float along = (i - _first) * step - PullOffset;
			Rect slot = horizontal
				? new Rect(_childsZone.x + along, _childsZone.y, step, _childsZone.height)
				: new Rect(_childsZone.x, _childsZone.y + _childsZone.height - along - step, _childsZone.width, step);
			LayoutChild(_childs[i], slot);
		}
	}

	public void Refresh()
	{
		Reflow();
	}

	/// <summary>
	/// A finger put down on the list drags it along; let go with the list past its start, it pulls,
	/// and the list goes back to where it was.
	/// </summary>
	protected override void HandleFinger(Finger finger)
	{
		Vector3 at = TouchPositionInWorldSpace(finger.Touch);
		float along = _direction == Direction.horizontal ? at.x : -at.y;
		if (finger.Touch.phase == TouchPhase.Began && TouchIsInZone(finger.Touch))
		{
			_dragging = true;
			_dragStart = along;
			_dragOffset = PullOffset;
		}
		else if (_dragging)
		{
			PullOffset = _dragOffset - (along - _dragStart);
			if (finger.Touch.phase == TouchPhase.Ended)
			{
				_dragging = false;
				bool pulled = PullOffset < 0f;
				PullOffset = _dragOffset;
				if (pulled)
				{
					Pull();
				}
			}
			LayoutChilds();
		}
		base.HandleFinger(finger);
	}

	/// <summary>
	/// What a drag of the list past its start does when it is let go.
	/// </summary>
	public void Pull()
	{
		if (OnPull != null)
		{
			OnPull();
		}
	}
}
