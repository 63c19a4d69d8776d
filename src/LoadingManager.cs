using System.Collections;
using UnityEngine;

/// <summary>
/// Goes from one scene to another: the pages of the one left are dropped, the scene is unloaded
/// and the config sets up the new one. The loading overlay, when a page wants one, is pushed by
/// that page.
/// </summary>
public class LoadingManager : AutoSingleton<LoadingManager>
{
	private LoadConfig _current;
	private bool _loading;

	protected override void OnAwake()
	{
		DontDestroyOnLoad(gameObject);
		base.OnAwake();
	}

	public void Load(LoadConfig config, bool showOverlay = true)
	{
		_loading = true;
		_current = config;
		AutoSingleton<MetroMenuStack>.Instance.Clear();
		Application.LoadLevel(config.LevelName);
		config.Load();
		_loading = false;
	}

	/// <summary>
	/// The scene loaded last, again from the start, on the next frame, as the engine loads a level
	/// once the frame is over: what the caller does after asking still acts on the scene left.
	/// </summary>
	public void Reload()
	{
		_loading = true;
		StartCoroutine(ReloadCR());
	}

	private IEnumerator ReloadCR()
	{
		yield return null;
		Load(_current);
	}

	public bool IsLoading()
	{
		return _loading;
	}
}
