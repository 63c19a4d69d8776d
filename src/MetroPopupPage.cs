using System;
using UnityEngine;

/// <summary>
/// A page over the others, covering _width by _height of the screen, centred.
/// </summary>
public class MetroPopupPage : MetroMenuPage
{
	protected float _width = 0.8f;
	protected float _height = 0.8f;

	protected override Rect ViewRect()
	{
		return new Rect(-Camera.HalfScreenWidth * _width, -Camera.HalfScreenHeight * _height, Camera.ScreenWidth * _width, Camera.ScreenHeight * _height);
	}

	/// <summary>
	/// A close button in the top right corner: it takes the popup off the stack, then calls onClose.
	/// </summary>
	protected void AddPopupCloseButton(Action onClose = null)
	{
		MetroButton close = MetroButton.Create("X");
		close.SetOffset(new Vector3(Camera.HalfScreenWidth * _width, Camera.HalfScreenHeight * _height, -1f));
		close.OnButtonClicked += () =>
		{
			AutoSingleton<MetroMenuStack>.Instance.Pop(MetroAnimation.popup);
			if (onClose != null)
			{
				onClose();
			}
		};
		Add(close);
	}
}
