using UnityEngine;

/// <summary>
/// A small sprite with a short text, such as a count, in a top corner of its parent: the right
/// one, or the left with alignLeft.
/// </summary>
public class MetroBadge : MetroWidget
{
	private MetroLabel _label;

	public static MetroBadge Create(string text, string sprite, bool alignLeft, float scale)
	{
		MetroBadge badge = new GameObject(typeof(MetroBadge).ToString()).AddComponent<MetroBadge>();
		badge.SetAlignment(alignLeft ? MetroAlign.Left : MetroAlign.Right);
		badge.Add(MetroIcon.Create(sprite, scale));
		badge._label = MetroLabel.Create(text, MetroSkin.FontSmall);
		badge.Add(badge._label);
		return badge;
	}

	public void UpdateLabel(string text)
	{
		_label.SetText(text);
	}

	public override void LayoutChilds()
	{
		float x = _alignment == MetroAlign.Left ? _childsZone.x : _childsZone.x + _childsZone.width;
		foreach (MetroWidget child in _childs)
		{
			LayoutChild(child, new Rect(x - 0.5f, _childsZone.y + _childsZone.height - 1f, 1f, 1f));
		}
	}
}
