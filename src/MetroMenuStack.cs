using System.Collections.Generic;

/// <summary>
/// The pages of the menu, the top one in front. The page on top has the focus.
/// </summary>
public class MetroMenuStack : AutoSingleton<MetroMenuStack>
{
	private List<MetroMenuPage> _pages = new List<MetroMenuPage>();

	private void Update()
	{
		foreach (MetroMenuPage page in _pages.ToArray())
		{
			if (page != null)
			{
				page.MenuUpdate();
			}
		}
	}

	public MetroMenuPage Peek()
	{
		return _pages.Count > 0 ? _pages[_pages.Count - 1] : null;
	}

	public void Push(MetroMenuPage page, MetroAnimation animation = MetroAnimation.none)
	{
		if (Peek() != null)
		{
			Peek().OnBlur();
		}
		_pages.Add(page);
		page.LayoutInView();
		page.OnFocus();
	}

	/// <summary>
	/// Destroys the page on top; the one under it gets the focus.
	/// </summary>
	public void Pop(MetroAnimation animation = MetroAnimation.none)
	{
		Remove();
		if (Peek() != null)
		{
			Peek().OnFocus();
		}
	}

	/// <summary>
	/// Puts the page in place of the one on top; the page under them is not focused between.
	/// </summary>
	public void Replace(MetroMenuPage page, MetroAnimation animation)
	{
		Remove();
		_pages.Add(page);
		page.LayoutInView();
		page.OnFocus();
	}

	/// <summary>
	/// Destroys every page, top first, with no page getting the focus between.
	/// </summary>
	public void Clear()
	{
		while (Peek() != null)
		{
			Remove();
		}
	}

	private void Remove()
	{
		MetroMenuPage top = Peek();
		if (top != null)
		{
			_pages.Remove(top);
			top.OnBlur();
			top.Destroy();
		}
	}
}
