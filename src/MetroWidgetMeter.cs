/*
 * Shows a bar meter with an optional icon, centred in a row between spacers, that slides
 * vertically in and out. Show and Hide move the meter's y between OffsetY and OffsetY - 8 through
 * the BerpYFromTo coroutine over half a second. Each LayoutChilds recomputes OffsetY from the
 * icon's size and snaps to the place IsShown selects.
 */
using System.Collections;
using UnityEngine;

public class MetroWidgetMeter : MetroWidget
{
	/// <summary>
	/// Reference aspect ratio of 3:2, where the icon gets no extra offset.
	/// </summary>
	const float BASE_SCREEN_RATIO = 1.5f;

	public bool IsShown { get; private set; }

	MetroIcon _icon;
	public float OffsetY = 0;
	Transform _transform;

	MetroWidgetMeterBar _bar;

	public static MetroWidgetMeter Create(string iconName, MetroSlice9Texture slice9,
		float iconScale = 1, float offsetX = 0, float barPaddingX = 0, float barPaddingY = 3)
	{
		return new UnityEngine.GameObject(typeof(MetroWidgetMeter).ToString())
		{
			transform = {position = UnityEngine.Vector3.zero}
		}.AddComponent<MetroWidgetMeter>().Setup(iconName, slice9, iconScale, offsetX, barPaddingX, barPaddingY);
	}

	private MetroWidgetMeter Setup(string iconName, MetroSlice9Texture slice9,
		float iconScale = 1, float offsetX = 0, float barPaddingX = 0, float barPaddingY = 3)
	{
		_transform = transform;
		IsShown = true;
		MetroLayout row = MetroLayout.Create(Direction.horizontal);
		Add(row);

		row.Add(MetroSpacer.Create());

		MetroLayout meterLayout = MetroLayout.Create(Direction.horizontal);
		// With a mass of 4 against the two plain spacers, the meter takes most of the row.
		meterLayout.SetMass(4);

		row.Add(meterLayout);

		float screenFactor = (float)UnityEngine.Screen.width / UnityEngine.Screen.height;

		if (!string.IsNullOrEmpty(iconName))
		{
			_icon = MetroIcon.Create(iconName, iconScale);
			meterLayout.Add(_icon);

			//adjust for different screen sizes
			var adjustToScreen = screenFactor / BASE_SCREEN_RATIO;

			// On 16:9 the factor is about 1.78 / 1.5 = 1.19, so a 2-wide icon moves about 0.37
			// further. On 3:2 only offsetX applies.
			float offset = offsetX + (adjustToScreen - 1) * _icon.GetComponentInChildren<UnityEngine.MeshRenderer>().bounds.size.x;
			_icon.SetOffset(new UnityEngine.Vector3(offset, 0, -3));
		}
		else
		{
			meterLayout.Add(MetroSpacer.Create());
		}

		_bar = MetroWidgetMeterBar.Create(slice9, barPaddingX, barPaddingY);
		_bar.SetMass(4);
		meterLayout.Add(_bar);

		row.Add(MetroSpacer.Create());

		return this;
	}

	public override void LayoutChilds()
	{
		base.LayoutChilds();

		//if there is no icon we can not adjust
		if (_icon != null)
		{
			// For example, an icon 3 wide in a zone 2 high gives (3 - 2) / 2 + 0.25 = 0.75.
			OffsetY = (_icon.GetComponentInChildren<UnityEngine.MeshRenderer>().bounds.size.x - _zone.height) / 2.0f + 0.25f;
		}
		// Each layout pass puts the meter where it is shown, or hidden.
		_transform.localPosition = new UnityEngine.Vector3(_transform.localPosition.x, IsShown ? OffsetY : -8 + OffsetY, _transform.localPosition.z);
	}

	public void SetValue01(float val)
	{
		_bar.SetValue01(val);
	}

	public void Show()
	{
		StopAllCoroutines();
		// Stopping first keeps two slides from fighting over the position.
		StartCoroutine(BerpYFromTo(_transform.localPosition.y, OffsetY));
		IsShown = true;
	}

	public void Hide(bool immediate)
	{
		if (immediate)
		{
			StopAllCoroutines();
			_transform.localPosition = new UnityEngine.Vector3(_transform.localPosition.x, -8 + OffsetY, _transform.localPosition.z);
		}
		else
		{
			StopAllCoroutines();
			StartCoroutine(BerpYFromTo(_transform.localPosition.y, -8 + OffsetY));
		}

		// Set at once, so a layout pass during the slide snaps to the final place.
		IsShown = false;
	}

	private IEnumerator BerpYFromTo(float from, float to)
	{
		Duration delay = new Duration(0.5f);

		while (!delay.IsDone())
		{
			// Hermite eases the normalized time, and Berp maps it between from and to.
			float x = Mathfx.Hermite(0, 1, delay.Value01());
			_transform.localPosition = new UnityEngine.Vector3(_transform.localPosition.x, Mathfx.Berp(from, to, x), _transform.localPosition.z);
			yield return null;
		}
	}
}
