// Engine stand-in: UnityEngine.WheelCollider. Physics.cs looks for the ground below it along its
// rigidbody's down, within suspensionDistance plus radius, and pushes the body from there.
namespace UnityEngine
{
	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;
		public JointSpring suspensionSpring = new JointSpring { spring = 5500f, damper = 1000f };
		public float motorTorque;
		public float brakeTorque;

		internal bool Grounded;
		internal WheelHit Hit;

		public bool isGrounded
		{
			get { return Grounded; }
		}

		// Revolutions a minute of the wheel rolling at its body's speed.
		public float rpm { get; internal set; }

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = Hit;
			return Grounded;
		}

		internal override Vector3[] ContactPoints()
		{
			return new Vector3[0];
		}
	}
}
