using UnityEngine;

/// <summary>
/// A span of game time that starts when it is made.
/// </summary>
public class Duration
{
	private float _start;
	private float _length;

	public Duration(float length)
	{
		_start = Now();
		_length = length;
	}

	/// <summary>
	/// The clock the span is measured on.
	/// </summary>
	protected virtual float Now()
	{
		return Time.time;
	}

	public bool IsDone()
	{
		return Now() - _start >= _length;
	}

	/// <summary>
	/// How far through the span: 0 at its start, 1 from its end on.
	/// </summary>
	public float Value01()
	{
		return _length > 0f ? Mathf.Clamp01((Now() - _start) / _length) : 1f;
	}
}
