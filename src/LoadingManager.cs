using UnityEngine;

/// <summary>
/// Goes from one scene to another: the pages of the one left are dropped and the config sets up
/// the new one.
/// </summary>
public class LoadingManager : AutoSingleton<LoadingManager>
{
	public void Load(LoadConfig config, bool showOverlay = true)
	{
		MetroMenuStack stack = AutoSingleton<MetroMenuStack>.Instance;
		while (stack.Peek() != null)
		{
			stack.Pop(MetroAnimation.none);
		}
		Application.loadedLevelName = config.LevelName;
		config.Load();
	}
}
