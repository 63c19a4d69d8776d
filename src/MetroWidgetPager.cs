/*
 * Wraps a MetroPager with left and right buttons and a page indicator, and fills pages lazily. One
 * empty spacer slot is made per IWidgetPagerPage, but only the current page and its neighbours
 * receive content from GetPage. UpdatePagerCache runs every frame from Update and after page
 * changes. When the pager's page differs from _lastIndex, it clears the slot leaving that window,
 * fills the slot entering it, lays out again and raises OnPageChange.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MetroWidgetPager : MetroWidget
{
	public event Action OnPageChange;

	private MetroPager _pager;

	private MetroButton _btnLeft;
	private MetroButton _btnRight;
	private MetroPagerIndicator _pageIndicator;

	private List<IWidgetPagerPage> _pages;
	private List<MetroWidget> _widgets;

	/// <summary>
	/// The value -1 means nothing is cached yet, and it makes UpdatePagerCache fill the current
	/// slot and both neighbours directly.
	/// </summary>
	private int _lastIndex;

	public int CurrentPage
	{
		get
		{
			return _pager.CurrentPage;
		}
		set
		{
			_pager.CurrentPage = value;
			// Setting the page clears every slot and resets _lastIndex, so the cache rebuilds
			// around the new page instead of shifting by one.
			_lastIndex = -1;
			_widgets.ForEach((w) => w.Clear());
			UpdatePagerCache();
		}
	}

	public static MetroWidgetPager Create(List<IWidgetPagerPage> pages, string name)
	{
		GameObject go = new GameObject(typeof(MetroWidgetPager).ToString());
		return go.AddComponent<MetroWidgetPager>().Setup(pages, name);
	}

	private MetroWidgetPager Setup(List<IWidgetPagerPage> pages, string name)
	{
		_lastIndex = -1;
		_pager = MetroPager.Create(name);
		_pager.transform.parent = transform;
		// The pager is positioned explicitly in UpdatePagerLayout, using the full zone at local
		// origin.
		_childs.Add(_pager);
		_pages = pages;
		_widgets = new List<MetroWidget>();
		// The slots must exist before the first cache fill, which CreatePagesWidgets triggers at
		// its end.
		CreatePagesWidgets();
		MetroLayout controls = MetroLayout.Create(Direction.horizontal);
		Add(controls);
	
		MetroIcon leftIcon = MetroIcon.Create(MenuSpriteID.BUTTONLEFT, 1.5f);
		_btnLeft = MetroButton.Create();
		_btnLeft.SetStyle(MetroStyle.Transparent);
		_btnLeft.SetMass(0.15f);
		_btnLeft.Add(leftIcon);
	_btnLeft.OnButtonClicked += () => ChangePage(false);
		controls.Add(_btnLeft);

		MetroLayout indicatorColumn = MetroLayout.Create(Direction.vertical);
		indicatorColumn.SetMass (0.7f);
		controls.Add(indicatorColumn);
		indicatorColumn.Add(MetroSpacer.Create (0.8f));
		_pageIndicator = MetroPagerIndicator.Create(_pager);
		_pageIndicator.SetMass (0.2f);
		indicatorColumn.Add(_pageIndicator);

		MetroIcon rightIcon = MetroIcon.Create(MenuSpriteID.BUTTONRIGHT, 1.5f);
		_btnRight = MetroButton.Create();
		_btnRight.SetStyle(MetroStyle.Transparent);
		_btnRight.SetMass(0.15f);
		_btnRight.Add(rightIcon);
		_btnRight.OnButtonClicked += () => ChangePage(true);
		controls.Add(_btnRight);

		return this;
	}
	
	public override void LayoutChilds()
	{
		UpdatePagerLayout();
		base.LayoutChilds();
	}

	private void UpdatePagerLayout()
	{
		_pager.Layout(_zone);
		_pager.transform.localPosition = new Vector3(0f, 0f, 0f);
	}

	public void Update()
	{	
		_pager.Update();
		UpdatePagerCache();
	}

	public void Refresh(int index)
	{
		// An out-of-range index only logs a warning; otherwise the page and whichever neighbours
		// exist are refreshed.
		if (index < 0 || index >= _pages.Count)
		{
			Debug.LogWarning("MetroWidgetPager.Refresh : Invalid index");
			return;
		}
		if (index > 0) _pages[index-1].Refresh();
		_pages[index].Refresh();
		if (index < _pages.Count-1) _pages[index+1].Refresh();
	}

	private void UpdatePagerCache()
	{
		int index = _pager.CurrentPage;
		if (_lastIndex != index)
		{
			if (_lastIndex > -1)
			{
				// The step is -1 when moving back and +1 when moving forward. Going from 3 to 4
				// clears slot 2, which is now two pages away, and fills slot 5.
				int nextOrPrevArrow = _lastIndex > index ? -1 : 1;
				// we purge the widget that will not be use, and replace it by the next / prev
				if (_lastIndex - nextOrPrevArrow >= 0 && _lastIndex - nextOrPrevArrow < _widgets.Count) _widgets[_lastIndex - nextOrPrevArrow].Clear();
				if (index + nextOrPrevArrow >= 0 && index + nextOrPrevArrow < _widgets.Count) _widgets[index + nextOrPrevArrow].Add(_pages[index + nextOrPrevArrow].GetPage());
				// we update the display
				_pager.Reflow();
			}
			else
			{
				// new pager, we create widgets directly
				_widgets[index].Add(_pages[index].GetPage());
				// Neighbours are filled only when they are in range; with a single page, only slot
				// 0 gets content.
				if (index - 1 >= 0) _widgets[index - 1].Add(_pages[index - 1].GetPage());
				if (index + 1 < _widgets.Count) _widgets[index + 1].Add(_pages[index + 1].GetPage());
			}
			UpdatePagerLayout();

			_lastIndex = index;
			// The event fires after layout and after _lastIndex is updated, so handlers see the
			// new page already cached.
			if (OnPageChange != null) OnPageChange();
		}
	}

	public void ChangePage(bool next)
	{
		_pager.ChangePage(next);
	}

	/// <summary>
	/// Finger input is dropped while the component is disabled, which is how EnableScrolling locks
	/// swiping.
	/// </summary>
	protected override void HandleFinger(Finger finger)
	{
		if (enabled)
		{
			base.HandleFinger(finger);
		}
	}

	public void CreatePagesWidgets()
	{
		for (int i = 0; i < _pages.Count; i++)
		{
			MetroSpacer slot = MetroSpacer.Create();
			_widgets.Add(slot);
			_pager.Add(slot);
		}
		UpdatePagerCache();
	}

	public void EnableScrolling (bool enable)
	{
		enabled = enable;
		_btnRight.SetActive (enable);
		_btnLeft.SetActive (enable);
		_pageIndicator.SetActive (enable);
		// The current page is told about the change so it can react itself.
		_pages [CurrentPage].OnEnableChange (enable);
	}

	public void Reset(List<IWidgetPagerPage> pages, int index = 0)
	{
		_widgets.Clear ();
		_pager.Clear ();
		_pages = pages;
		_lastIndex = -1;
		// The page is set before CreatePagesWidgets, so the fresh-cache branch builds the slots
		// around index.
		_pager.CurrentPage = index;
		CreatePagesWidgets ();
		_pager.Reflow ();
	}
}
