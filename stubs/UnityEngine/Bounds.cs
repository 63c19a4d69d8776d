// Engine stand-in: UnityEngine.Bounds, an axis-aligned box.
using System;

namespace UnityEngine
{
	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 center { get; set; }
		public Vector3 size { get; set; }

		/// <summary>
		/// Read-only here, unlike Unity, where setting min or max resizes the box.
		/// </summary>
		public Vector3 min
		{
			get { return center - size / 2f; }
		}

		public Vector3 max
		{
			get { return center + size / 2f; }
		}

		public void Encapsulate(Bounds other)
		{
			Vector3 lo = new Vector3(Math.Min(min.x, other.min.x), Math.Min(min.y, other.min.y), Math.Min(min.z, other.min.z));
			Vector3 hi = new Vector3(Math.Max(max.x, other.max.x), Math.Max(max.y, other.max.y), Math.Max(max.z, other.max.z));
			center = (lo + hi) / 2f;
			size = hi - lo;
		}

		public Vector3 extents
		{
			get { return size / 2f; }
		}
	}
}
