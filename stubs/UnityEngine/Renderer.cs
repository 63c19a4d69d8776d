// Engine stand-in: UnityEngine.Renderer. It draws nothing; its bounds are those of a unit quad
// under its transform, which is how the game sizes its quads.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;

		private Material _material;

		// The renderer's own material, made on first use.
		public Material material
		{
			get { return _material ?? (_material = new Material()); }
			set { _material = value; }
		}

		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(System.Math.Abs(scale.x), System.Math.Abs(scale.y), 0f));
			}
		}
	}
}
