using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of the Metro UI. A widget holds child widgets and lays them out in its zone, a rect
/// centred on its own origin: padding takes the given total off the zone's width and height, and
/// each child gets what is left, placed at its centre plus the child's offset. Layouts split it
/// among their children by mass instead.
/// </summary>
public class MetroWidget : MonoBehaviour
{
	protected List<MetroWidget> _childs = new List<MetroWidget>();
	protected Rect _zone;
	protected Rect _childsZone;
	protected float _paddingX;
	protected float _paddingY;
	protected MetroStyle _style = MetroStyle.Default;
	protected MetroAlign _alignment = MetroAlign.Center;

	private float _mass = 1f;
	private Vector3 _offset;
	private MetroSlice9 _background;

	/// <summary>
	/// The plain background that AddSolidBackground put behind the widget; a page may size it past
	/// its zone.
	/// </summary>
	protected MetroSlice9 _quad;

	public MetroWidget Parent { get; private set; }

	/// <summary>
	/// How far a left or right aligned widget's content sits in from the edge of its zone.
	/// </summary>
	public float AlignmentOffset { get; set; }

	public float Mass
	{
		get { return _mass; }
	}

	public bool IsActive()
	{
		return gameObject.activeInHierarchy;
	}

	/// <summary>
	/// The camera that shows the UI.
	/// </summary>
	protected CameraGUI Camera
	{
		get { return PrefabSingleton<CameraGUI>.Instance; }
	}

	private void Awake()
	{
		OnAwake();
	}

	private void Start()
	{
		OnStart();
	}

	protected virtual void OnAwake()
	{
	}

	protected virtual void OnStart()
	{
	}

	/// <summary>
	/// Called before the widget is destroyed: it lets go of what it listens to.
	/// </summary>
	protected virtual void Cleanup()
	{
	}

	public virtual MetroWidget Add(MetroWidget child)
	{
		child.Parent = this;
		child.transform.parent = transform;
		_childs.Add(child);
		return child;
	}

	/// <summary>
	/// Takes the child out and gives it back, so that the caller can destroy or move it.
	/// </summary>
	public MetroWidget Remove(MetroWidget child)
	{
		_childs.Remove(child);
		child.transform.parent = null;
		child.Parent = null;
		return child;
	}

	/// <summary>
	/// Puts newWidget in this widget's place in its parent and gives this one back.
	/// </summary>
	public MetroWidget Replace(MetroWidget newWidget)
	{
		return Parent.Replace(this, newWidget);
	}

	public MetroWidget Replace(MetroWidget oldWidget, MetroWidget newWidget)
	{
		int index = _childs.IndexOf(oldWidget);
		Remove(oldWidget);
		Add(newWidget);
		_childs.Remove(newWidget);
		_childs.Insert(index, newWidget);
		return oldWidget;
	}

	public void Destroy()
	{
		if (Parent != null)
		{
			Parent._childs.Remove(this);
		}
		CleanupAll();
		Object.Destroy(gameObject);
	}

	private void CleanupAll()
	{
		foreach (MetroWidget child in _childs)
		{
			child.CleanupAll();
		}
		Cleanup();
	}

	/// <summary>
	/// Destroys every child.
	/// </summary>
	public void Clear()
	{
		foreach (MetroWidget child in _childs.ToArray())
		{
			child.Destroy();
		}
	}

	public List<MetroWidget> GetChilds()
	{
		return _childs;
	}

	public virtual MetroWidget SetMass(float mass)
	{
		_mass = mass;
		return this;
	}

	public MetroWidget SetPadding(float padding)
	{
		return SetPadding(padding, padding);
	}

	public MetroWidget SetPadding(float paddingX, float paddingY)
	{
		_paddingX = paddingX;
		_paddingY = paddingY;
		return this;
	}

	public virtual MetroWidget SetOffset(Vector3 offset)
	{
		_offset = offset;
		return this;
	}

	public virtual MetroWidget SetStyle(MetroStyle style)
	{
		_style = style;
		return this;
	}

	public virtual MetroWidget SetColor(Color color)
	{
		foreach (MetroWidget child in _childs)
		{
			child.SetColor(color);
		}
		return this;
	}

	public virtual MetroWidget SetAlignment(MetroAlign alignment)
	{
		_alignment = alignment;
		return this;
	}

	public MetroWidget SetActive(bool active)
	{
		gameObject.SetActive(active);
		return this;
	}

	public MetroWidget AddSlice9Background(MetroSlice9Texture texture, MetroSlice9.Slice9Content content)
	{
		if (_background != null)
		{
			Object.Destroy(_background.gameObject);
		}
		_background = MetroSlice9.Create(transform, texture, content);
		return this;
	}

	public virtual void Layout(Rect zone)
	{
		_zone = zone;
		_childsZone = new Rect(zone.x + _paddingX / 2f, zone.y + _paddingY / 2f, zone.width - _paddingX, zone.height - _paddingY);
		if (_background != null)
		{
			_background.SetSize(zone.width, zone.height);
			_background.transform.localPosition = new Vector3(0f, 0f, 0.1f);
		}
		LayoutChilds();
	}

	/// <summary>
	/// Where content aligned as the widget is sits along x: at the left or right edge of the
	/// zone, moved in by AlignmentOffset, or at its centre.
	/// </summary>
	protected float AlignedX()
	{
		if (_alignment == MetroAlign.Left)
		{
			return _childsZone.x + AlignmentOffset;
		}
		if (_alignment == MetroAlign.Right)
		{
			return _childsZone.x + _childsZone.width - AlignmentOffset;
		}
		return AlignmentOffset;
	}

	/// <summary>
	/// Makes the widget and its children look as their styles say.
	/// </summary>
	public virtual void ApplyStyle()
	{
		foreach (MetroWidget child in _childs)
		{
			child.ApplyStyle();
		}
	}

	/// <summary>
	/// Lays the children out again in the zone the widget has.
	/// </summary>
	public void Reflow()
	{
		Layout(_zone);
	}

	public virtual void LayoutChilds()
	{
		foreach (MetroWidget child in _childs)
		{
			LayoutChild(child, _childsZone);
		}
	}

	/// <summary>
	/// Gives the child the slot's size, centred on the slot plus the child's offset.
	/// </summary>
	protected void LayoutChild(MetroWidget child, Rect slot)
	{
		child.transform.localPosition = slot.center + child._offset;
		child.Layout(new Rect(-slot.width / 2f, -slot.height / 2f, slot.width, slot.height));
	}

	/// <summary>
	/// Where the touch is in the UI's world: the GUI camera shows ScreenHeight units over the
	/// screen's pixel height, centred on the camera.
	/// </summary>
	protected Vector3 TouchPositionInWorldSpace(FakeTouch touch)
	{
		float unitsPerPixel = Camera.ScreenHeight / Screen.height;
		Vector3 center = Camera.transform.position;
		return new Vector3(center.x + (touch.position.x - Screen.width / 2f) * unitsPerPixel, center.y + (touch.position.y - Screen.height / 2f) * unitsPerPixel, 0f);
	}

	protected virtual bool TouchIsInZone(FakeTouch touch)
	{
		Vector3 t = TouchPositionInWorldSpace(touch);
		Vector3 pos = transform.position;
		return Mathf.Abs(t.x - pos.x) < _zone.width / 2f && Mathf.Abs(t.y - pos.y) < _zone.height / 2f;
	}

	/// <summary>
	/// A finger on the screen reaches every active child.
	/// </summary>
	protected virtual void HandleFinger(Finger finger)
	{
		foreach (MetroWidget child in _childs.ToArray())
		{
			if (child.IsActive())
			{
				child.HandleFinger(finger);
			}
		}
	}

	public float ZoneWidth
	{
		get { return _zone.width; }
	}

	public float ZoneHeight
	{
		get { return _zone.height; }
	}

	/// <summary>
	/// A plain background of one colour over the whole zone.
	/// </summary>
	public MetroWidget AddSolidBackground(Color color)
	{
		AddSlice9Background(MetroSkin.Slice9Solid, MetroSlice9.Slice9Content.full);
		_background.SetColor(color);
		_quad = _background;
		return this;
	}
}
