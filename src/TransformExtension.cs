using UnityEngine;

public static class TransformExtension
{
	/// <summary>
	/// The names from the root down to the transform, joined by '/'.
	/// </summary>
	public static string GetPath(this Transform transform)
	{
		return transform.parent == null ? transform.name : transform.parent.GetPath() + "/" + transform.name;
	}

	/// <summary>
	/// The layer of the object and all its children.
	/// </summary>
	public static void SetLayer(this GameObject gameObject, int layer)
	{
		gameObject.layer = layer;
		foreach (Transform child in gameObject.transform)
		{
			child.gameObject.SetLayer(layer);
		}
	}
}
