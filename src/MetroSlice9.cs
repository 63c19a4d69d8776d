using UnityEngine;

/// <summary>
/// A nine-slice quad: its corners keep their size and the rest stretches to SetSize.
/// </summary>
public class MetroSlice9 : MonoBehaviour
{
	public enum Slice9Content
	{
		full
	}

	public MetroSlice9Texture Texture { get; private set; }

	public static MetroSlice9 Create(Transform parent, MetroSlice9Texture texture, Slice9Content content)
	{
		GameObject go = new GameObject(typeof(MetroSlice9).ToString());
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.AddComponent<MeshRenderer>();
		MetroSlice9 slice9 = go.AddComponent<MetroSlice9>();
		slice9.Texture = texture;
		return slice9;
	}

	public void SetSize(float width, float height)
	{
		transform.localScale = new Vector3(width, height, 1f);
	}

	public Color Color { get; private set; }

	public void SetColor(Color color)
	{
		Color = color;
	}
}
