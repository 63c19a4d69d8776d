using UnityEngine;

/// <summary>
/// A line of text: the localized string of its key, or the text itself when it is no key.
/// </summary>
public class MetroLabel : MetroWidget
{
	/// <summary>
	/// What the label was given, before localization.
	/// </summary>
	public string _text;

	private Font _font;
	private bool _outline;
	private Transform _textTransform;

	public string Text
	{
		get { return _text.Localize(); }
	}

	public static MetroLabel Create(string text, Font font = null)
	{
		MetroLabel label = new GameObject(typeof(MetroLabel).ToString()).AddComponent<MetroLabel>();
		label._textTransform = new GameObject("Text").transform;
		label._textTransform.gameObject.AddComponent<MeshRenderer>();
		label._textTransform.parent = label.transform;
		label.SetText(text, font);
		return label;
	}

	public void SetText(string text, Font font = null)
	{
		_text = text;
		if (font != null)
		{
			_font = font;
		}
	}

	public MetroWidget SetFont(Font font)
	{
		_font = font;
		return this;
	}

	public void AddOutline()
	{
		_outline = true;
	}

	public void SetScale(float scale)
	{
		_textTransform.localScale = new Vector3(scale, scale, 1f);
	}

	/// <summary>
	/// A style with a font of its own sets the label's.
	/// </summary>
	public override void ApplyStyle()
	{
		if (_style.Font != null)
		{
			_font = _style.Font;
		}
		base.ApplyStyle();
	}

	public override void LayoutChilds()
	{
		_textTransform.localPosition = new Vector3(AlignedX(), 0f, -0.1f);
		base.LayoutChilds();
	}

	private Color _outlineColor;

	public void SetOutlineColor(Color color)
	{
		_outlineColor = color;
	}
}
