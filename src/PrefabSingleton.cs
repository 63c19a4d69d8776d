using UnityEngine;

/// <summary>
/// A scene object made once, the first time Instance is read, from the prefab of the same name
/// in Resources, which holds its art, sounds and effects; without one, it starts with its
/// component alone.
/// </summary>
public class PrefabSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject prefab = Resources.Load(typeof(T).Name) as GameObject;
				_instance = prefab != null
					? ((GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity)).GetComponent<T>()
					: new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _instance;
		}
	}

	private void Awake()
	{
		OnAwake();
	}

	protected virtual void OnAwake()
	{
	}

	/// <summary>
	/// Reading Instance is what creates the object; this only names the intent at the call site.
	/// </summary>
	public void Create()
	{
	}
}
