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
		_start = Time.time;
		_length = length;
	}

	public bool IsDone()
	{
		return Time.time - _start >= _length;
	}

	/// <summary>
	/// How far through the span: 0 at its start, 1 from its end on.
	/// </summary>
	public float Value01()
	{
		return _length > 0f ? Mathf.Clamp01((Time.time - _start) / _length) : 1f;
	}
}
