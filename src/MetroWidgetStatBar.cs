/*
 * A stat bar made of stacked nine-slice fills over a background: a base fill for stored progress,
 * a negative fill, and a boost fill created on the first SetStatBoost. GetWidth maps progress into
 * the zone minus padding, with _minValue as the floor. The first layout sizes the fills and
 * replays any boost already requested. Later boosts run through UpdateVisuals and
 * LerpBoostValueCR, which call OnBarFull with ResetBar once progress plus boost reaches 1.
 * SetValue stops any animation and snaps the base fill to its new width.
 */
using System;
using System.Collections;
using UnityEngine;

public class MetroWidgetStatBar : MetroWidget
{
	private const float MIN_VALUE = 1f;
	private const float ANIM_TIME = 0.5f;
	private const float FILL_Z = -0.10f;
	private const float BOOST_FILL_Z = -0.05f;
	private const float NEGATIVE_FILL_Z = -0.075f;

	/// <summary>
	/// Handlers receive ResetBar, so they decide when the bar empties.
	/// </summary>
	public event Action<Action> OnBarFull;

	private MetroSpacer _background;
	private MetroSlice9 _fill;
	private MetroSlice9 _boostFill;
	private MetroSlice9 _negativeFill;
	private float _progressValue;
	private float _boostValue;
	private float _minValue;
	/// <summary>
	/// Fills are sized only on the first layout; later layouts reposition just the background,
	/// leaving animated widths alone.
	/// </summary>
	private bool _hasLayoutChilds;

	public bool IsAnimating { get; private set; }

	public float Progress
	{
		get { return _progressValue; }
	}

	public static MetroWidgetStatBar Create(float progressValue, float paddingX = 0f, float paddingY = 0f, float minValue = MIN_VALUE)
	{
		GameObject go = new GameObject(typeof(MetroWidgetStatBar).ToString());
		return go.AddComponent<MetroWidgetStatBar>().Setup(progressValue, paddingX, paddingY, minValue);
	}

	private MetroWidgetStatBar Setup(float progressValue, float paddingX, float paddingY, float minValue)
	{
		_hasLayoutChilds = false;
		_boostValue = 0;
		_minValue = minValue;
		_progressValue = progressValue;
		_paddingX = paddingX;
		_paddingY = paddingY;

		_background = MetroSpacer.Create();
		_background.SetPadding(paddingX, paddingY);
		_background.AddSlice9Background(MetroSkin.Slice9StatsMeterBody, MetroSlice9.Slice9Content.full);
		_background.transform.parent = transform;

		_fill = MetroSlice9.Create(transform, MetroSkin.Slice9StatsMeterFill, MetroSlice9.Slice9Content.full);
		_negativeFill = MetroSlice9.Create(transform, MetroSkin.Slice9StatsMeterFillNegative, MetroSlice9.Slice9Content.full);

		return this;
	}

	public override void LayoutChilds()
	{
		float width = _zone.width;
		float halfWidth = width * 0.5f;

		_background.Layout(_zone);
		_background.transform.localPosition = new Vector3(0f, 0f, 0f);

		if (!_hasLayoutChilds)
		{
			float barWidth = GetWidth(_progressValue);
			_fill.SetSize(barWidth, _zone.height - _paddingY);
			_fill.transform.localPosition = new Vector3(
				-halfWidth + barWidth / 2f + (_paddingX / 2f),
				0f,
				FILL_Z
			);

			_negativeFill.SetSize(barWidth, _zone.height - _paddingY);
			_negativeFill.transform.localPosition = new Vector3(
				-halfWidth + barWidth / 2f + (_paddingX / 2f),
				0f,
				NEGATIVE_FILL_Z
			);
			
			if (_boostFill != null)
			{
				_boostFill.SetSize(barWidth, _zone.height - _paddingY);
				_boostFill.transform.localPosition = new Vector3(
					-halfWidth + barWidth / 2f + (_paddingX / 2f),
					0f,
					BOOST_FILL_Z
				);

				// A boost stored before the first layout is replayed here. A positive boost
				// animates the boost fill, and a negative one animates the base fill.
				if (_boostValue != 0)
				{
					StopAllCoroutines();
					StartCoroutine(LerpBoostValueCR(_boostValue > 0 ? _boostFill : _fill, _boostValue, ANIM_TIME, false));
				}
			}

			_hasLayoutChilds = true;
		}



		base.LayoutChilds();
	}

	private float GetWidth(float progress)
	{
		float width = _zone.width;
		// With width 10, padding 1 and min 1: progress 0 gives 1, 0.5 gives 5 - 0.5 + 0.5 = 5, and
		// 1 gives 9.
		return width * progress - _paddingX * progress + _minValue * (1f - progress);
	}

	public void SetStatBoost(float newBoostValue, bool fillAfterBoostAnim = false)
	{
		if (_boostFill == null)
		{
			_boostFill = MetroSlice9.Create(transform, MetroSkin.Slice9StatsMeterFillBoost, MetroSlice9.Slice9Content.full);
			// The starting width is read from the base fill's renderer bounds, so the new boost
			// fill begins flush with it.
			float barWidth = _fill.GetComponent<Renderer>().bounds.size.x;
			_boostFill.SetSize(barWidth, _zone.height - _paddingY);
			_boostFill.transform.localPosition = new Vector3(
				-_zone.width / 2f + barWidth / 2f + _paddingX / 2f,
				0f,
				BOOST_FILL_Z
			);
		}

		// Before the first layout, only the value is stored; LayoutChilds animates it later.
		if (_hasLayoutChilds)
		{
			StopAllCoroutines();
			StartCoroutine(UpdateVisuals(newBoostValue, fillAfterBoostAnim));
		}
		// This is assigned after StartCoroutine. Unity runs UpdateVisuals synchronously up to its
		// first yield, so the sign checks there compare the new value against the previous one.
		_boostValue = newBoostValue;
	}

	private IEnumerator UpdateVisuals(float newBoostValue, bool fillAfterBoostAnim)
	{
		MetroSlice9 fillToLerp = _boostFill;
		// Negative boosts, and clearing a negative boost to zero, animate the base fill; all other
		// cases animate the boost fill.
		if (newBoostValue < 0  || (newBoostValue == 0 && _boostValue < 0))
		{
			fillToLerp = _fill;
		}

		float animTime = ANIM_TIME;		
		// On a sign flip, the other fill first returns to the plain progress width in half the
		// time, then the target fill animates in the other half. For example, going from +0.2 to
		// -0.1 resets the boost fill over 0.25 s, then shrinks the base fill over 0.25 s.
		if ((newBoostValue > 0 && _boostValue < 0) || (newBoostValue < 0 && _boostValue > 0))
		{
			if (fillToLerp == _boostFill)
			{
				yield return StartCoroutine(LerpBoostValueCR(_fill, 0, ANIM_TIME/2f, false));
			}
			else
			{
				yield return StartCoroutine(LerpBoostValueCR(_boostFill, 0, ANIM_TIME/2f, false));
			}
			animTime /= 2f;
		}

		// The final animation is started without waiting on it, so UpdateVisuals finishes one
		// frame later.
		StartCoroutine(LerpBoostValueCR(fillToLerp, newBoostValue, animTime, fillAfterBoostAnim));

		yield return null;
	}

	private IEnumerator LerpBoostValueCR(MetroSlice9 fillToLerp, float newBoostValue, float animTime, bool fillAfterBoostAnim)
	{
		IsAnimating = true;
		float elapsedTime = 0f;
		float zoneWidth = _zone.width;
		float z = BOOST_FILL_Z;
		// Depth follows the same rule that picks the fill: base-fill depth for negative boosts or
		// a return from one, otherwise boost depth.
		if (newBoostValue < 0  || (newBoostValue == 0 && _boostValue < 0))
		{
			z = FILL_Z;
		}

		float startingWidth = fillToLerp.GetComponent<Renderer>().bounds.size.x;
		// The animation starts from the fill's rendered width, floored at _minValue.
		startingWidth = startingWidth >= _minValue ? startingWidth : _minValue;

		float progress = _progressValue + newBoostValue;
		float endingWidth = zoneWidth-_paddingX;
		float width = GetWidth(progress);
		// The target is GetWidth(progress + boost), capped at zone minus padding and floored at
		// _minValue. With zone 10, pad 1, min 1, progress 0.8 and boost 0.4, GetWidth(1.2) = 10.6,
		// which is capped to 9.
		endingWidth = Mathf.Max(_minValue, endingWidth > width ? width : endingWidth);
		
		while(elapsedTime < animTime)
		{
			elapsedTime += Time.deltaTime;
			// On the last frame the ratio can pass 1; Mathf.Lerp clamps it, and the end width is
			// applied again after the loop.
			float barWidth = Mathf.Lerp(startingWidth, endingWidth, elapsedTime / animTime);

			fillToLerp.SetSize(barWidth, _zone.height - _paddingY);
			fillToLerp.transform.localPosition = new Vector3(
				-_zone.width / 2f + barWidth / 2f + _paddingX / 2f,
				0f, 
				z
			);

			yield return null;
		}

		fillToLerp.SetSize(endingWidth, _zone.height - _paddingY);
		fillToLerp.transform.localPosition = new Vector3(
			-_zone.width / 2f + endingWidth / 2f + _paddingX / 2f,
			0f, 
			z
		);

		// After 0.2 s the base fill jumps to the boosted width; only the visuals change, and
		// _progressValue keeps its value.
		if (fillAfterBoostAnim)
		{
			yield return new WaitForSeconds(0.2f);
			_fill.SetSize(endingWidth, _zone.height - _paddingY);
			_fill.transform.localPosition = new Vector3(
				-_zone.width / 2f + endingWidth / 2f + _paddingX / 2f,
				0f, 
				FILL_Z
			);
		}

		// Fullness is judged from the stored values, not the capped width.
		if (_progressValue + _boostValue >= 1f  && OnBarFull != null)
		{
			OnBarFull(ResetBar);
		}

		IsAnimating = false;

		yield return null;
	}


	public void SetValue(float progress)
	{
		// ResetBar collapses every fill and zeroes progress and boost, so only the base fill is
		// resized here and any boost fill stays at minimum.
		ResetBar();
		IsAnimating = false;
		_progressValue = progress;
		StopAllCoroutines();

		float barWidth = GetWidth(_progressValue);
		_fill.SetSize(barWidth, _zone.height - _paddingY);
		_fill.transform.localPosition = new Vector3(
			-_zone.width / 2f + barWidth / 2f + _paddingX / 2f,
			0f, 
			FILL_Z
		);
	}

	/// <summary>
	/// Shrinks each existing fill to _minValue width at the padded left edge and zeroes both stored
	/// values.
	/// </summary>
	private void ResetBar()
	{
		float halfWidth = _zone.width * 0.5f;
		
		_fill.SetSize(_minValue, _zone.height - _paddingY);
		_fill.transform.localPosition = new Vector3(
			-halfWidth + _paddingX / 2f,
			0f, 
			FILL_Z
		);

		if (_boostFill != null)
		{
			_boostFill.SetSize(_minValue, _zone.height - _paddingY);
			_boostFill.transform.localPosition = new Vector3(
				-halfWidth + _paddingX / 2f,
				0f, 
				BOOST_FILL_Z
			);
		}
		
		_negativeFill.SetSize(_minValue, _zone.height - _paddingY);
		_negativeFill.transform.localPosition = new Vector3(
			-halfWidth + _paddingX / 2f,
			0f, 
			NEGATIVE_FILL_Z
		);

		_progressValue = 0f;
		_boostValue = 0f;
	}
}
