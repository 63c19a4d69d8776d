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

		/// <summary>
		/// Compares exactly here, unlike Unity, which treats colors that differ by a tiny amount as
		/// equal.
		/// </summary>
		public static bool operator ==(Color a, Color b)
		{
			return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;
		}

		public static bool operator !=(Color a, Color b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Color && this == (Color)other;
		}

		public override int GetHashCode()
		{
			return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode();
		}

		public static Color operator *(Color c, float d)
		{
			return new Color(c.r * d, c.g * d, c.b * d, c.a * d);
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
