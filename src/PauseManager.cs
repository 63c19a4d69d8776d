using UnityEngine;

/// <summary>
/// Stops and restarts the game's clock.
/// </summary>
public class PauseManager : AutoSingleton<PauseManager>
{
	private bool _paused;

	public bool IsPaused()
	{
		return _paused;
	}

	public void Pause()
	{
		_paused = true;
		Time.timeScale = 0f;
	}

	public void Resume()
	{
		_paused = false;
		Time.timeScale = 1f;
	}
}
