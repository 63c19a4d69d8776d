using UnityEngine;

/// <summary>
/// A sprite, or the picture of a prefab, drawn as a square of its scale.
/// </summary>
public class MetroIcon : MetroWidget
{
	public string SpriteName { get; private set; }

	public static MetroIcon Create(string spriteName, float scale = 1f)
	{
		return Setup(new GameObject(typeof(MetroIcon).ToString()).AddComponent<MetroIcon>(), spriteName, scale);
	}

	public static MetroIcon Create(GameObject prefab, float scale = 1f)
	{
		return Create(prefab.name, scale);
	}

	protected static T Setup<T>(T icon, string spriteName, float scale) where T : MetroIcon
	{
		icon.SpriteName = spriteName;
		Transform sprite = new GameObject(spriteName).transform;
		sprite.gameObject.AddComponent<MeshRenderer>();
		sprite.parent = icon.transform;
		sprite.localScale = new Vector3(scale, scale, 1f);
		return icon;
	}
}
