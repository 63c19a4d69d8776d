// Engine stand-in: UnityEngine.Color.
namespace UnityEngine
{
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red
		{
			get { return new Color(1f, 0f, 0f); }
		}

		public static Color white
		{
			get { return new Color(1f, 1f, 1f); }
		}

		public static Color black
		{
			get { return new Color(0f, 0f, 0f); }
		}

		public static Color gray
		{
			get { return new Color(0.5f, 0.5f, 0.5f); }
		}

		public static Color yellow
		{
			get { return new Color(1f, 0.92f, 0.016f); }
		}
	}
}
