using UnityEngine;

/// <summary>
/// A sprite, or the picture of a prefab, drawn as a square of its scale.
/// </summary>
public class MetroIcon : MetroWidget
{
	public string SpriteName { get; private set; }

	private Transform _sprite;

	public static MetroIcon Create(string spriteName, float scale = 1f)
	{
		return Setup(new GameObject(typeof(MetroIcon).ToString()).AddComponent<MetroIcon>(), spriteName, scale);
	}

	/// <summary>
	/// An object of the scene, such as a bike with its rider, is shown as itself, under the icon.
	/// </summary>
	public static MetroIcon Create(GameObject prefab, float scale = 1f)
	{
		MetroIcon icon = Create(prefab.name, scale);
		if (prefab.activeInHierarchy)
		{
			prefab.transform.parent = icon.transform;
		}
		return icon;
	}

	protected static T Setup<T>(T icon, string spriteName, float scale) where T : MetroIcon
	{
		icon.SpriteName = spriteName;
		icon._sprite = new GameObject(spriteName).transform;
		icon._sprite.gameObject.AddComponent<MeshRenderer>();
		icon._sprite.parent = icon.transform;
		icon.SetScale(scale);
		return icon;
	}

	public void SetScale(float scale)
	{
		_sprite.localScale = new Vector3(scale, scale, 1f);
	}

	public override MetroIcon SetOffset(Vector3 offset)
	{
		base.SetOffset(offset);
		return this;
	}

	public override void LayoutChilds()
	{
		_sprite.localPosition = new Vector3(AlignedX(), 0f, 0f);
		base.LayoutChilds();
	}
}
