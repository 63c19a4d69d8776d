using UnityEngine;

/// <summary>
/// A window on its content: a camera of its own draws the content's layer, clipped to the
/// viewport's zone.
/// </summary>
public class MetroViewport : MetroWidget
{
	public Camera ViewportCamera { get; private set; }

	public static MetroViewport Create(int layer)
	{
		MetroViewport viewport = new GameObject(typeof(MetroViewport).ToString()).AddComponent<MetroViewport>();
		viewport.gameObject.layer = layer;
		viewport.ViewportCamera = new GameObject("ViewportCamera").AddComponent<Camera>();
		viewport.ViewportCamera.cullingMask = 1 << layer;
		viewport.ViewportCamera.transform.parent = viewport.transform;
		return viewport;
	}

	public override void LayoutChilds()
	{
		ViewportCamera.orthographicSize = _zone.height / 2f;
		base.LayoutChilds();
	}
}
