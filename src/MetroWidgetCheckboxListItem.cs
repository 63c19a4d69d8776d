using UnityEngine;

/// <summary>
/// A row of a checkbox list: a toggle button for the item named Id, with a checkmark while it is
/// selected.
/// </summary>
public class MetroWidgetCheckboxListItem : MetroWidget
{
	public string Id { get; protected set; }

	protected MetroButtonToggle _button;
	protected MetroWidget _checkbox;

	public bool IsSelected()
	{
		return _button.State();
	}

	protected void OnToggle()
	{
		MetroWidget checkbox = CreateCheckboxIcon(_button.State() ? MenuSpriteID.ICONCHECKMARK : null);
		checkbox.SetMass(_checkbox.Mass);
		_checkbox.Replace(checkbox).Destroy();
		_checkbox = checkbox;
		checkbox.Parent.Reflow();
	}

	/// <summary>
	/// The checkmark icon, or an empty spacer when sprite is null.
	/// </summary>
	protected MetroWidget CreateCheckboxIcon(string sprite)
	{
		return sprite != null ? (MetroWidget)MetroIcon.Create(sprite) : MetroSpacer.Create();
	}
}
