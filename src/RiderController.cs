using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rider on a bike, dressed in its skins. Riding, its body is carried by the bike; after a
/// crash it flies off as a ragdoll, thrown by the explosion, until it comes to rest.
/// </summary>
public class RiderController : MonoBehaviour
{
	private const float RestSpeed = 0.3f;
	private const float RestSeconds = 0.5f;

	public Transform _butt;

	private Dictionary<SkinSection, SkinConfig> _skins = new Dictionary<SkinSection, SkinConfig>();
	private BikeController _bike;
	private Rigidbody _body;
	private float _restingSince = -1f;

	public Vector3 Position
	{
		get { return _butt.position; }
	}

	public void Setup(GameObject bike, Dictionary<SkinSection, SkinConfig> skins, float headMinAngle, float headMaxAngle, float headTargetAngle)
	{
		foreach (SkinConfig skin in skins.Values)
		{
			ApplySkin(skin);
		}
	}

	public void Setup(BikeController bike, Dictionary<SkinSection, SkinConfig> skins, float headMinAngle, float headMaxAngle, float headTargetAngle)
	{
		_bike = bike;
		_body = _butt.GetComponent<Rigidbody>();
		Setup(bike.gameObject, skins, headMinAngle, headMaxAngle, headTargetAngle);
	}

	public void ApplySkin(SkinConfig skin)
	{
		_skins[skin.Section] = skin;
	}

	public void OnCrash()
	{
		transform.parent = null;
		_body.isKinematic = false;
		_body.velocity = _bike.Velocity;
		_body.AddForce(_bike.RiderForceOnExplosion);
	}

	/// <summary>
	/// True once the ragdoll has been still for a moment.
	/// </summary>
	public bool HasStoppedMoving()
	{
		return _body != null && !_body.isKinematic && _restingSince >= 0f && Time.time - _restingSince >= RestSeconds;
	}

	private void FixedUpdate()
	{
		if (_body != null && !_body.isKinematic)
		{
			bool still = _body.velocity.magnitude < RestSpeed;
			if (!still)
			{
				_restingSince = -1f;
			}
			else if (_restingSince < 0f)
			{
				_restingSince = Time.time;
			}
		}
	}
}
