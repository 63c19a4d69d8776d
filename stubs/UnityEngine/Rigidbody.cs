// Engine stand-in: UnityEngine.Rigidbody. Physics moves it at the fixed step; see Physics.cs.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public bool detectCollisions = true;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		public RigidbodyConstraints constraints;
		public Vector3 centerOfMass;

		internal Vector3 Force;

		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		public void AddForce(Vector3 force)
		{
			Force += force;
		}

		public void AddForce(float x, float y, float z)
		{
			AddForce(new Vector3(x, y, z));
		}

		public void AddRelativeForce(float x, float y, float z)
		{
			AddForce(transform.rotation * new Vector3(x, y, z));
		}

		/// <summary>
		/// Empty in this stub; Unity's WakeUp wakes a sleeping body.
		/// </summary>
		public void WakeUp()
		{
		}
	}
}
