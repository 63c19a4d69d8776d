using UnityEngine;

/// <summary>
/// Goes from one scene to another: the pages of the one left are dropped and the config sets up
/// the new one. The loading overlay, when a page wants one, is pushed by that page.
/// </summary>
public class LoadingManager : AutoSingleton<LoadingManager>
{
	private LoadConfig _current;

	public void Load(LoadConfig config, bool showOverlay = true)
	{
		_current = config;
		MetroMenuStack stack = AutoSingleton<MetroMenuStack>.Instance;
		while (stack.Peek() != null)
		{
			stack.Pop(MetroAnimation.none);
		}
		Application.loadedLevelName = config.LevelName;
		config.Load();
	}

	/// <summary>
	/// The scene loaded last, again from the start.
	/// </summary>
	public void Reload()
	{
		Load(_current);
	}
}
