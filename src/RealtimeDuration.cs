using UnityEngine;

/// <summary>
/// A span of real time that starts when it is made; it runs on while the game is paused.
/// </summary>
public class RealtimeDuration
{
	private float _start;
	private float _length;

	public RealtimeDuration(float length)
	{
		_start = Time.realtimeSinceStartup;
		_length = length;
	}

	public bool IsDone()
	{
		return Time.realtimeSinceStartup - _start >= _length;
	}

	/// <summary>
	/// How far through the span: 0 at its start, 1 from its end on.
	/// </summary>
	public float Value01()
	{
		return _length > 0f ? Mathf.Clamp01((Time.realtimeSinceStartup - _start) / _length) : 1f;
	}
}
