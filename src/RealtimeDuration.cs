using UnityEngine;

/// <summary>
/// A span of real time that starts when it is made; it runs on while the game is paused.
/// </summary>
public class RealtimeDuration : Duration
{
	public RealtimeDuration(float length) : base(length)
	{
	}

	protected override float Now()
	{
		return Time.realtimeSinceStartup;
	}
}
