/*
 * Builds a checkbox-list row for one Location. It uses a toggle button with a gray background that
 * holds a horizontal layout of the location name and a check icon, and clicks go to OnToggle.
 */
using UnityEngine;

public class MetroWidgetLocationCheckbox : MetroWidgetCheckboxListItem
{
	private MetroLabel _locationName;
	
	public static MetroWidgetLocationCheckbox Create(Location location, int index, Color evenRowColor, Color oddRowColor, bool isSelected)
	{
		return new GameObject(typeof(MetroWidgetLocationCheckbox).ToString())
		{
			transform = {localPosition = Vector3.zero}
		}.AddComponent<MetroWidgetLocationCheckbox>().Setup(location, index, isSelected);
	}

	public MetroWidgetLocationCheckbox Setup(Location location, int index, bool isSelected)
	{
		Id = location.ID;

		// Both toggle states use an empty spacer; the checkbox icon alone shows the state.
		_button = MetroButtonToggle.Create(isSelected, on => { return MetroSpacer.Create(); });
		_button.OnButtonClicked += OnToggle;
		
		_button.SetStyle(MetroStyle.Transparent);
		_button.AddSlice9Background(MetroSkin.Slice9ListGray, MetroSlice9.Slice9Content.full);
		_button.SetPadding(0, 0.3f);
		_button.Toggle(isSelected);

		Add(_button);
		
		MetroWidget layout = MetroLayout.Create(Direction.horizontal);
		
		_button.Add(layout);
		
		MetroLabel name = MetroLabel.Create(location.DisplayName);
		
		_locationName = name;
		name.SetAlignment(MetroAlign.Left);
		name.AddOutline();
		name.AlignmentOffset = 2;
		name.SetMass(0.8f);
		
		layout.Add(name);
		
		// Read after Toggle(isSelected); null gives the icon without a checkmark.
		_checkbox = CreateCheckboxIcon(_button.State() ? MenuSpriteID.ICONCHECKMARK : null);
		_checkbox.SetMass(0.2f);
		layout.Add(_checkbox);
		return this;
	}

	public override void LayoutChilds()
	{
		base.LayoutChilds();
		// Sets the label's current text again once the base pass has laid out the row.
		_locationName.SetText(_locationName._text);
	}
}
