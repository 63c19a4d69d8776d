using UnityEngine;

/// <summary>
/// A manager that makes its own GameObject the first time Instance is read. Instance is set before
/// OnAwake runs, so code that OnAwake calls can already reach it.
/// </summary>
public class AutoSingleton<T> : MonoBehaviour where T : AutoSingleton<T>
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _instance;
		}
	}

	public static bool IsCreated()
	{
		return _instance != null;
	}

	private void Awake()
	{
		_instance = (T)this;
		OnAwake();
	}

	protected virtual void OnAwake()
	{
	}

	private void Start()
	{
		OnStart();
	}

	protected virtual void OnStart()
	{
	}

	/// <summary>
	/// Reading Instance is what creates the manager; this only names the intent at the call site.
	/// </summary>
	public void Create()
	{
	}

	public void Destroy()
	{
		Object.Destroy(gameObject);
	}
}
