/*
 * Draws a horizontal meter made of a padded background body and a nine-slice fill whose width
 * follows a stored value. Create builds the GameObject and Setup makes both children. UpdateFill
 * recomputes the fill's size and position from the current zone, and runs on every layout and on
 * every SetValue01 call.
 */
using UnityEngine;

public class MetroWidgetMeterBar : MetroWidget
{
	private const float MIN_VALUE = 0.1f;
	private const float FILL_Z = -0.10f;

	private MetroSpacer _background;
	private MetroSlice9 _fill;
	private float _value;

	public static MetroWidgetMeterBar Create(MetroSlice9Texture fill, float paddingX = 0f, float paddingY = 0f)
	{
		GameObject go = new GameObject(typeof(MetroWidgetMeterBar).ToString());
		return go.AddComponent<MetroWidgetMeterBar>().Setup(fill, paddingX, paddingY);
	}

	private MetroWidgetMeterBar Setup(MetroSlice9Texture fill,  float paddingX, float paddingY)
	{
		_paddingX = paddingX;
		_paddingY = paddingY;

		_background = MetroSpacer.Create();
		_background.SetPadding(paddingX, paddingY);
		_background.AddSlice9Background(MetroSkin.Slice9StatsMeterBody, MetroSlice9.Slice9Content.full);
		_background.transform.parent = transform;

		_fill = MetroSlice9.Create(transform, fill, MetroSlice9.Slice9Content.full);

		return this;
	}

	public override void LayoutChilds()
	{
		_background.Layout(_zone);
		_background.transform.localPosition = new Vector3(0f, 0f, 0f);
		UpdateFill();
		base.LayoutChilds();
	}

	private void UpdateFill()
	{
		float width = _zone.width;
		float halfWidth = width * 0.5f;

		// Fill width is the zone width minus horizontal padding, scaled by _value, plus a 0.1
		// floor; with width 10, padding 1 and _value 0.55 this gives 10*0.55 - 1*0.55 + 0.1 =
		// 5.05.
		float barWidth = width * _value - _paddingX * _value + MIN_VALUE;
		_fill.SetSize(barWidth, _zone.height - _paddingY);
		// Centring at barWidth/2 past -halfWidth + paddingX/2 pins the fill's left edge inside the
		// padding, and FILL_Z puts it at a separate depth from the background.
		_fill.transform.localPosition = new Vector3(
			(-halfWidth + barWidth / 2f + (_paddingX / 2f)),
			0f,
			FILL_Z
		);
	}

	public void SetValue01(float val)
	{
		// Maps an input of 0..1 onto 0.1..1.0, so zero still shows a sliver; input outside 0..1 is
		// not clamped.
		_value = MIN_VALUE + (val * 0.9f);
		UpdateFill();
	}
}
