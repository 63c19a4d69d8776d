// Engine stand-in: the physics step, only the least that lets a ride run. At each fixed step, for
// every non-kinematic Rigidbody in the scene:
// - gravity and the forces added since the last step change its velocity; drag slows it;
// - each enabled WheelCollider under it looks for the ground (colliders with no Rigidbody) along
//   the body's down, within suspensionDistance plus radius of its centre. Only while it finds it
//   is the wheel grounded: its spring and damper push the body along the ground's normal, and its
//   motor torque (forward along the ground) and brake torque (against the motion along it, or
//   backward at a standstill, so a braked body never rests at exactly 0) act, as torque / radius
//   metres per second squared. These pushes act at the wheel, so they turn the
//   body too (its inertia is its mass at one metre);
// - the body moves by its velocity and turns about z by its angular velocity;
// - each other collider under it (not a trigger) that went into a ground box is pushed back out
//   along the box's top, loses its speed into the ground and, by friction, along it (it stops
//   sliding on a slope less steep than the friction), and the body's behaviours get
//   OnCollisionEnter, then OnCollisionStay while it stays, with the contact normal;
// - a body that does not detect collisions has no ground at all, not even under its wheels.
// Bodies do not meet each other: there is no general collision solver.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		private const float GroundFriction = 0.9f;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		private static HashSet<Collider> _touching = new HashSet<Collider>();

		internal static void Simulate(List<GameObject> objects, float dt)
		{
			List<BoxCollider> ground = new List<BoxCollider>();
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (GameObject go in objects)
			{
				if (go.activeInHierarchy && !go.IsDestroyed)
				{
					foreach (Component c in go.Components)
					{
						BoxCollider box = c as BoxCollider;
						if (box != null && box.enabled && !box.isTrigger && box.attachedRigidbody == null)
						{
							ground.Add(box);
						}
						Rigidbody body = c as Rigidbody;
						if (body != null && !body.isKinematic && body.constraints != RigidbodyConstraints.FreezeAll)
						{
							bodies.Add(body);
						}
					}
				}
			}
			HashSet<Collider> touching = new HashSet<Collider>();
			foreach (Rigidbody body in bodies)
			{
				Step(body, ground, dt, touching);
			}
			_touching = touching;
		}

		private static void Step(Rigidbody body, List<BoxCollider> ground, float dt, HashSet<Collider> touching)
		{
			Vector3 velocity = body.velocity + body.Force / body.mass * dt;
			if (body.useGravity)
			{
				velocity += gravity * dt;
			}
			body.Force = Vector3.zero;
			float spin = body.angularVelocity.z;
			Vector3 origin = body.transform.position;
			List<Collider> colliders = new List<Collider>(body.GetComponentsInChildren<Collider>());
			colliders.RemoveAll(c => !c.enabled || c.isTrigger || c.attachedRigidbody != body);

			foreach (Collider c in colliders)
			{
				WheelCollider wheel = c as WheelCollider;
				if (wheel != null && body.detectCollisions)
				{
					PushWheel(body, wheel, origin, ground, dt, ref velocity, ref spin);
				}
			}

			velocity = velocity / (1f + body.drag * dt);
			spin = spin / (1f + body.angularDrag * dt);
			body.transform.position = origin + velocity * dt;
			body.transform.rotation = Quaternion.Euler(0f, 0f, spin * dt * 180f / Mathf.PI) * body.transform.rotation;

			if (body.detectCollisions)
			{
				foreach (Collider c in colliders)
				{
					if (!(c is WheelCollider) && Touch(body, c, ground, ref velocity, ref spin, touching))
					{
						touching.Add(c);
					}
				}
			}
			body.velocity = velocity;
			body.angularVelocity = new Vector3(0f, 0f, spin);
		}

		private static void PushWheel(Rigidbody body, WheelCollider wheel, Vector3 origin, List<BoxCollider> ground, float dt, ref Vector3 velocity, ref float spin)
		{
			Vector3 centre = wheel.transform.TransformPoint(wheel.center);
			Vector3 down = body.transform.rotation * Vector3.down;
			float reach = wheel.suspensionDistance + wheel.radius;
			float distance;
			BoxCollider hitBox;
			wheel.Grounded = Cast(centre, down, reach, ground, out distance, out hitBox);
			Vector3 arm = centre - origin;
			Vector3 pointVelocity = velocity + new Vector3(-spin * arm.y, spin * arm.x, 0f);
			wheel.rpm = Vector3.Dot(pointVelocity, body.transform.rotation * Vector3.right) / (2f * Mathf.PI * wheel.radius) * 60f;
			if (!wheel.Grounded)
			{
				return;
			}
			Vector3 normal = hitBox.transform.rotation * Vector3.up;
			Vector3 along = new Vector3(normal.y, -normal.x, 0f);
			wheel.Hit = new WheelHit { point = centre + down * distance, normal = normal, collider = hitBox, forwardSlip = 0f };

			float compression = reach - distance;
			float push = Mathf.Max(0f, wheel.suspensionSpring.spring * compression - wheel.suspensionSpring.damper * Vector3.Dot(pointVelocity, normal)) / body.mass;
			float speedAlong = Vector3.Dot(velocity, along);
			float drive = wheel.motorTorque / wheel.radius;
			float brake = wheel.brakeTorque / wheel.radius * Mathf.Sign(speedAlong);
			wheel.Hit.forwardSlip = -brake / 100f;
			Vector3 acceleration = normal * push + along * (drive - brake);
			velocity += acceleration * dt;
			spin += (arm.x * acceleration.y - arm.y * acceleration.x) * dt;
		}

		// The nearest ground box along the ray from start, within reach.
		private static bool Cast(Vector3 start, Vector3 direction, float reach, List<BoxCollider> ground, out float distance, out BoxCollider hit)
		{
			distance = reach;
			hit = null;
			foreach (BoxCollider box in ground)
			{
				float t;
				if (Near(box, start, reach) && RayEnters(box, start, direction, out t) && t <= distance)
				{
					distance = t;
					hit = box;
				}
			}
			return hit != null;
		}

		private static bool Near(BoxCollider box, Vector3 point, float margin)
		{
			Vector3 scale = box.transform.lossyScale;
			float radius = (Mathf.Abs(box.size.x * scale.x) + Mathf.Abs(box.size.y * scale.y)) / 2f + margin;
			Vector3 centre = box.transform.TransformPoint(box.center);
			return Mathf.Abs(centre.x - point.x) <= radius && Mathf.Abs(centre.y - point.y) <= radius;
		}

		// Where the ray enters the box in the x-y plane, by the slab method in the box's frame.
		private static bool RayEnters(BoxCollider box, Vector3 start, Vector3 direction, out float t)
		{
			Quaternion toLocal = Quaternion.Inverse(box.transform.rotation);
			Vector3 from = toLocal * (start - box.transform.TransformPoint(box.center));
			Vector3 dir = toLocal * direction;
			Vector3 scale = box.transform.lossyScale;
			float[] half = { box.size.x * Mathf.Abs(scale.x) / 2f, box.size.y * Mathf.Abs(scale.y) / 2f };
			float[] o = { from.x, from.y };
			float[] d = { dir.x, dir.y };
			float enter = 0f;
			float exit = float.MaxValue;
			for (int axis = 0; axis < 2; axis++)
			{
				if (Mathf.Abs(d[axis]) < 1e-6f)
				{
					if (Mathf.Abs(o[axis]) > half[axis])
					{
						t = 0f;
						return false;
					}
					continue;
				}
				float t1 = (-half[axis] - o[axis]) / d[axis];
				float t2 = (half[axis] - o[axis]) / d[axis];
				enter = Mathf.Max(enter, Mathf.Min(t1, t2));
				exit = Mathf.Min(exit, Mathf.Max(t1, t2));
			}
			t = enter;
			return enter <= exit;
		}

		private static bool Touch(Rigidbody body, Collider c, List<BoxCollider> ground, ref Vector3 velocity, ref float spin, HashSet<Collider> touching)
		{
			ContactPoint? first = null;
			foreach (Vector3 point in c.ContactPoints())
			{
				// A point under the joint of two boxes is in both: the shallower gives the way out.
				float depth = float.MaxValue;
				Vector3 normal = Vector3.up;
				BoxCollider inside = null;
				foreach (BoxCollider box in ground)
				{
					float d;
					Vector3 n;
					if (Near(box, point, 0f) && box.Contains(point, out d, out n) && d < depth)
					{
						depth = d;
						normal = n;
						inside = box;
					}
				}
				if (inside == null)
				{
					continue;
				}
				body.transform.position += normal * depth;
				float into = Vector3.Dot(velocity, normal);
				if (into < 0f)
				{
					velocity -= normal * into;
				}
				Vector3 sliding = velocity - normal * Vector3.Dot(velocity, normal);
				float slowing = GroundFriction * gravity.magnitude * Time.fixedDeltaTime;
				velocity -= sliding.magnitude <= slowing ? sliding : sliding.normalized * slowing;
				spin *= 0.9f;
				if (first == null)
				{
					first = new ContactPoint { point = point, normal = normal, thisCollider = c, otherCollider = inside };
				}
			}
			if (first == null)
			{
				return false;
			}
			Collision collision = new Collision { contacts = new[] { first.Value }, relativeVelocity = body.velocity };
			string message = _touching.Contains(c) ? "OnCollisionStay" : "OnCollisionEnter";
			body.velocity = velocity;
			body.angularVelocity = new Vector3(0f, 0f, spin);
			foreach (MonoBehaviour behaviour in body.GetComponents<MonoBehaviour>())
			{
				behaviour.SendMessageIfFound(message, collision);
			}
			velocity = body.velocity;
			spin = body.angularVelocity.z;
			return true;
		}
	}
}
