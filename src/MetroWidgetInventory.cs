/*
 * Shows one inventory item's icon and amount in a horizontal layout with a background. An optional
 * "more" icon comes with a transparent button that covers the widget and opens the purchase page
 * for that item. Setup subscribes to GameEvents.InventoryChangedEvent and Cleanup unsubscribes.
 * Each event whose item ID matches replaces the held inventory and rewrites the label. When the
 * button exists, touches are tested against a zone wider than the widget and forwarded as button
 * clicks. Add is redirected into the inner layout, so children placed from outside land beside the
 * icon and label.
 */
using UnityEngine;

public class MetroWidgetInventory : MetroWidget
{
	private Inventory _inv;
	private MetroIcon _icon;
	private MetroIcon _more;
	private MetroButton _button;
	private MetroLabel _label;
	private MetroLayout _layout;
	/// <summary>
	/// Cached width of the "more" icon; 0 means it has not been measured yet.
	/// </summary>
	private float _moreWidth;

	
	public static MetroWidgetInventory Create(LootItem lootItem, float scale = 1, bool moreIcon = true,
		Direction dir = Direction.horizontal)
	{
		GameObject go = new GameObject(typeof(MetroWidgetInventory).ToString());
		MetroWidgetInventory inventory = go.AddComponent<MetroWidgetInventory>();
		// This overload gets the item's Inventory from LootManager, then sets up the same way as
		// the other overload.
		inventory.Setup(AutoSingleton<LootManager>.Instance.Get(lootItem),
			scale, moreIcon, dir);

		return inventory;
	}
	
	public static MetroWidgetInventory Create(Inventory inventory, float scale = 1, bool moreIcon = true,
		Direction dir = Direction.horizontal)
	{
		GameObject go = new GameObject(typeof(MetroWidgetInventory).ToString());
		MetroWidgetInventory metroWidgetInventory = go.AddComponent<MetroWidgetInventory>();
		metroWidgetInventory.Setup(inventory, scale, moreIcon, dir);

		return metroWidgetInventory;
	}

	private MetroWidgetInventory Setup(Inventory inventory, float scale, bool moreIcon, Direction dir)
	{
		_moreWidth = 0;
		
		_inv = inventory;
		
		_layout = MetroLayout.Create(Direction.horizontal);
		
		_layout.AddSlice9Background(MetroSkin.Slice9CoinCatcher , MetroSlice9.Slice9Content.full);
		
		_layout.SetMass(0.2f);
		
		// Add on this class forwards to _layout, so base.Add is needed to attach the layout, and
		// later the button, to the widget itself.
		base.Add(_layout);

		if (moreIcon)
		{
			_button = MetroButton.Create();
			_button.IsKeyNavigatorAccessible = false;
			
			_button.SetStyle(MetroStyle.Transparent);
			_button.OnButtonClicked += () =>
			{
				// Uses the captured inventory argument, not _inv, so the page is built for the
				// item the widget was created with, at price 0.
				MetroMenuPage page = MetroMenuPage.Create<MetroMenuIAP>().Setup(new Price(inventory.LootItem, 0), null, null, false);
				AutoSingleton<MetroMenuStack>.Instance.Push(page, MetroAnimation.slideDown);
			};
			
			base.Add(_button);
		}
		
		GameObject prefab = _inv.LootItem.Prefab;
		if (prefab != null)
		{
			_icon = MetroIcon.Create(prefab);
			_icon.SetAlignment(MetroAlign.Left);
			_icon.SetScale(scale);
			// Icon and label are only parented to the layout and are placed by hand in
			// LayoutChilds.
			_icon.transform.parent = _layout.transform;
		}
		
		_label = MetroLabel.Create(GetAmountString(moreIcon));
		_label.SetStyle(moreIcon ? MetroStyle.SmallInventory : MetroStyle.Inventory);
		_label.ApplyStyle();
		_label.SetMass(0.8f);
		_label.transform.parent = _layout.transform;
		
		if (moreIcon)
		{
			_more = MetroIcon.Create(MenuSpriteID.BUTTONMORE, 1.4f);
			_more.SetAlignment(MetroAlign.Right);
			_more.AlignmentOffset = 1;
			_more.SetMass(0.2f);
			_layout.Add(_more);
		}

		// Removed again in Cleanup; without that, a destroyed widget would still receive events.
		GameEvents.InventoryChangedEvent += OnInventoryChanged;
		
		return this;
	}

	void OnInventoryChanged(Inventory inventory)
	{
		Refresh(inventory);
	}

	public void AddInventory(Inventory inventory)
	{
		// Changes the amount on the held Inventory object directly, then redraws.
		_inv.Amount += inventory.Amount;
		
		Refresh(_inv);
	}

	protected override bool TouchIsInZone(FakeTouch touch)
	{
		if (_button != null)
		{
			var t = TouchPositionInWorldSpace(touch);

			Vector3 pos = transform.position;
			// The hit zone reaches 0.75 of the width on each side of the centre, so 1.5 widths in
			// all, and one full height up and down.
			float halfWidth = _zone.width * 0.75f;
			float halfHeight = _zone.height * 1.0f;
			
			return Mathf.Abs(t.x - pos.x) < halfWidth && Mathf.Abs(t.y - pos.y) < halfHeight;
		}

		return base.TouchIsInZone(touch);
	}
	
	protected override void HandleFinger(Finger finger)
	{
		if (_button != null)
		{
			if (TouchIsInZone(finger.Touch))
			{
				if (_button.IsActive() && _button.enabled)
				{
					// With a button, a touch anywhere in the enlarged zone clicks it, and base
					// handling is skipped.
					_button.Click(true);
				}
			}
		}
		else
		{
			base.HandleFinger(finger);
		}
	}
	
	public override void LayoutChilds()
	{
		var width = _zone.width;
		var halfWidth = width * 0.5f;
		
		if (_icon != null)
		{
			var w = RendererBounds.ComputeBounds(_icon.transform).size.x;
			var pad = w * 0.25f;
			// The icon sits past the zone's left edge by a quarter of its own width.
			_icon.transform.localPosition = new Vector3(-halfWidth - pad, 0, -0.2f);
		}

		var labelOffset = halfWidth - 0.5f;

		if (_more != null)
		{
			if (_moreWidth == 0)
			{
				_moreWidth = RendererBounds.ComputeBounds(_more.transform).size.x;	
			}
			
			// For example, a width of 6 and a "more" icon 1.4 wide give 3 - 0.5 - 0.4 = 2.1.
			labelOffset -= (_moreWidth - 1.0f);
		}
		
		_label.transform.localPosition = new Vector3(labelOffset, 0, -0.2f);

		base.LayoutChilds();
	}

	protected override void Cleanup()
	{
		GameEvents.InventoryChangedEvent -= OnInventoryChanged;
		base.Cleanup();
	}

	public void Refresh(Inventory inventory)
	{
		// Events for other items are ignored. A match replaces _inv with the event's object.
		if (inventory.LootItem.ID == _inv.LootItem.ID)
		{
			if (_label != null)
			{
				_inv = inventory;
				// _more is non-null exactly when Setup got moreIcon, so the label keeps its
				// format.
				_label.SetText(GetAmountString(_more != null));
				_layout.Refresh();
			}
		}
	}

	string GetAmountString(bool moreIcon)
	{
		string amountString = _inv.Amount.ToString();

		if (Device.IsTablet() && moreIcon)
		{
			// Only on tablets with the "more" icon are amounts above 1000 shortened. 2500 becomes
			// "2.5k", and 12345 gives "12.345", which is cut to "12." and trimmed to "12k". 1000
			// itself stays "1000".
			if (_inv.Amount > 1000)
			{
				amountString = (_inv.Amount / 1000.0f).ToString();
				if (amountString.Length > 2)
				{
					amountString = amountString.Substring(0, 3).TrimEnd('.');
				}
				amountString = amountString + "k";
			}
		}
		
		return amountString;
	}

	public void SetLabelStyle(MetroStyle style)
	{
		if (_label != null)
		{
			_label.SetStyle(style);
		}
	}
	
	public void SetLabelScale(float scale)
	{
		if (_label != null)
		{
			_label.SetScale(scale);
		}
	}

	public override MetroWidget Add(MetroWidget child)
	{
		// Children go into the inner layout, beside the icon and label.
		return _layout.Add(child);
	}
}
