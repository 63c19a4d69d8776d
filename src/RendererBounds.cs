using UnityEngine;

public static class RendererBounds
{
	/// <summary>
	/// The box around every renderer under the transform; a point at its position when it has none.
	/// </summary>
	public static Bounds ComputeBounds(Transform transform)
	{
		Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
		if (renderers.Length == 0)
		{
			return new Bounds(transform.position, Vector3.zero);
		}

		Bounds bounds = renderers[0].bounds;
		foreach (Renderer renderer in renderers)
		{
			bounds.Encapsulate(renderer.bounds);
		}
		return bounds;
	}
}
