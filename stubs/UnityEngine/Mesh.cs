// Engine stand-in: UnityEngine.Mesh. It keeps what it is given and draws nothing.
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector3[] normals;
		public Vector2[] uv;
		public int[] triangles;
		public Color[] colors;

		public void Clear()
		{
			vertices = null;
			normals = null;
			uv = null;
			triangles = null;
			colors = null;
		}
	}
}
