using UnityEngine;

/// <summary>
/// A textured quad behind the widgets, such as a page's background picture.
/// </summary>
public class MetroQuad : MonoBehaviour
{
	public string TextureName { get; private set; }

	public static MetroQuad Create(Transform parent, string textureName)
	{
		MetroQuad quad = new GameObject(typeof(MetroQuad).ToString()).AddComponent<MetroQuad>();
		quad.TextureName = textureName;
		quad.gameObject.AddComponent<MeshRenderer>();
		quad.transform.parent = parent;
		return quad;
	}
}
