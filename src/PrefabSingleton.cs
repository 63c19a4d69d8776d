using UnityEngine;

/// <summary>
/// A scene object made once, the first time Instance is read. In the game its prefab holds its art
/// and sounds; none is shipped, so it starts with its component alone.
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
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _instance;
		}
	}
}
