using UnityEngine;

/// <summary>
/// A page of the menu stack. It fills its view, the whole screen unless it says otherwise, and is
/// told when it comes on top of the stack (OnFocus) and when another page covers it (OnBlur).
/// </summary>
public class MetroMenuPage : MetroWidget
{
	public static T Create<T>() where T : MetroMenuPage
	{
		return new GameObject(typeof(T).ToString()).AddComponent<T>();
	}

	/// <summary>
	/// A page that builds its widgets in OnStart lays them out when it calls this at the end.
	/// </summary>
	protected override void OnStart()
	{
		_started = true;
		LayoutInView();
	}

	/// <summary>
	/// Every frame, for each page of the stack, the top one or not.
	/// </summary>
	public void MenuUpdate()
	{
		OnMenuUpdate();
	}

	protected virtual void OnMenuUpdate()
	{
	}

	public virtual void OnFocus()
	{
	}

	public virtual void OnBlur()
	{
	}

	/// <summary>
	/// A finger on the screen while the page is on top.
	/// </summary>
	public void OnFinger(Finger finger)
	{
		HandleFinger(finger);
	}

	/// <summary>
	/// Lays the page out in its view; a page not started yet is laid out when it starts, as it may
	/// build its widgets then.
	/// </summary>
	public void LayoutInView()
	{
		if (!_started)
		{
			return;
		}
		Rect view = ViewRect();
		transform.localPosition = view.center;
		Layout(new Rect(-view.width / 2f, -view.height / 2f, view.width, view.height));
	}

	/// <summary>
	/// The part of the screen the page covers, in GUI units with the origin at the screen's centre.
	/// </summary>
	protected virtual Rect ViewRect()
	{
		return new Rect(-Camera.HalfScreenWidth, -Camera.HalfScreenHeight, Camera.ScreenWidth, Camera.ScreenHeight);
	}

	protected MetroKeyNavigator _navigator = new MetroKeyNavigator();

	private bool _started;
}
