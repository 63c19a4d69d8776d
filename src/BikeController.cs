/*
 * Runs a physics-driven bike. Setup must run first: it assigns Bike, fills the wheel array,
 * configures the Rigidbody from BikeSettings, adds the companion components, builds the magnet
 * trigger and attaches the rider. Each physics step then drives or brakes every wheel depending on
 * gas or boost, turns tilt input into spin, handles the airborne slam, clamps velocity, adds boost
 * force and may start a hill-climb push. Crash is one-shot. It fires from rolling backward with no
 * gas and no boost, or from a non-wheel contact whose normal opposes the bike's up. The shared
 * _inSetup flag, set by game-setup events, caps both speed and tilt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BikeController : MonoBehaviour
{
	public Bike Bike { get; private set; }
	public BikeBoost BikeBoost { get; private set; }
	public BikeGas BikeGas { get; private set; }
	public bool Slamming { get; private set; }
    public RiderController RiderController { get; private set; }
    public RiderAnalyser RiderAnalyser { get; private set; }

    public Vector3 RiderForceOnExplosion { get; set; }

	public GameObject _frontWheel;
    public Transform[] _extraWheels;
    public GameObject _backWheel;
    public Transform[] _visuals;
	public Transform[] _colliders;
	protected Transform _transform;
	
	private Rigidbody _rigidbody;
	private BikeWheel[] _bikeWheels;
	private bool _crashed;
	private bool _inSetup;
	private bool _hillClimb;
	
	public bool IsInSetup
	{
		get { return _inSetup; }
	}
	
	private bool _slamWasLogged;

	private ParticleSystem _slammingFX;

	private BikeInputController _bikeInputController;
	public BikeInputController Input
	{
		get
		{
			if (_bikeInputController == null)
			{
				// When no BikeInputController is on the object, a PlayerInputController is added
				// and cached, so the first read decides the input source.
				_bikeInputController = GetComponent<BikeInputController>() ?? gameObject.AddComponent<PlayerInputController>();
			}
			
			return (_bikeInputController);
		}
	}

    private SphereCollider _magnetCollider;

	private BikeSettings _settings;
	public BikeSettings Settings
	{
		// Built lazily from Bike on first read, so Bike must already be set; Setup assigns it
		// before any read of Settings.
		get { return _settings ?? (_settings = BikeSettings.Create(Bike)); } 
	}
	
	public void Setup(Bike bike)
	{
		Bike = bike;

        RiderForceOnExplosion = new Vector3(1500f, 4500f, 0);

		// Index 0 is the front wheel, 1 the back wheel, and 2 onward the extra wheels in
		// _extraWheels order.
		_bikeWheels = new BikeWheel[2 + _extraWheels.Length];
		_bikeWheels[1] = _backWheel.AddComponent<BikeWheel>();
		_bikeWheels[0] = _frontWheel.AddComponent<BikeWheel>();

        for(int i = 0; i < _extraWheels.Length; i++)
        {
            _bikeWheels[i + 2] = _extraWheels[i].GetComponent<BikeWheel>();
        }

		for(int i = 0; i < _bikeWheels.Length; i++)
		{
			// Only the back wheel (index 1) is driven; every other wheel free-wheels.
			_bikeWheels[i].SetFreeWheeling(i != 1);
			_bikeWheels[i].Setup(this);
		}
		
		_transform = transform;
		_rigidbody = rigidbody;
		int bikeLayer = LayerMask.NameToLayer("Bike");
		
		// Bike is already assigned here, which matters because the added components read it when
		// they initialise.
		BikeBoost = gameObject.AddComponent<BikeBoost>();
		BikeGas = gameObject.AddComponent<BikeGas>();
		gameObject.AddComponent<BikeAnalyzer>();
		gameObject.AddComponent<BikeStunt>();
		gameObject.AddComponent<BikeEngineSound>();
		gameObject.layer = bikeLayer;

		// Every collider on the bike and its children, wheel colliders included, gets the bumper
		// material. The magnet sphere added later is not affected.
		foreach (Collider c in GetComponentsInChildren<Collider>())
		{
			c.material = AutoSingleton<BikePhysics>.Instance.Bumper;
		}

		foreach (Transform t in _colliders)
		{
			t.tag = "BikeBumperCollider";
			t.gameObject.layer = bikeLayer;
		}
		
		_rigidbody.mass = Settings._mass;
		_rigidbody.angularDrag = Settings._angularDrag;
		
		// Interpolation is only useful when physics moves the body, so a kinematic body gets none.
		if (_rigidbody.isKinematic)
		{
			_rigidbody.interpolation = RigidbodyInterpolation.None;
		}
		else
		{
			_rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		}

		_rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
        _rigidbody.centerOfMass = Vector3.zero;

		_slammingFX = PrefabSingleton<GameSpecialFXManager>.Instance.AddSlamLinesFX(_transform);
		PrefabSingleton<GameSpecialFXManager>.Instance.AddBikeShadow(this);
		AutoSingleton<ExplosionManager>.Instance.Create();

		_magnetCollider = gameObject.AddComponent<SphereCollider>();
		_magnetCollider.isTrigger = true;
		_magnetCollider.tag = "BikeMagnetCollider";
		_magnetCollider.radius = Settings._magnetReach;
		
		Input.InputEnabled = true;
		// Both handlers are removed again in OnDisable.
		GameEvents.GameSetupStartedEvent += OnGameSetupStarted;
		GameEvents.GameSetupEndedEvent += OnGameSetupEnded;
		
		SetupRider();
	}

    private void SetupRider()
    {
        RiderController = GetComponentInChildren<RiderController>();

        // An existing child rider is reused. Otherwise the prefab is loaded and parented at the
        // bike's origin, and only that path assigns RiderAnalyser.
        if (RiderController == null)
        {
        // The rider is Not yet here, So lets create it.
	  	GameObject rider = Instantiate(Resources.Load("Basic/GameRider") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
	  	rider.name = "Rider";
	  	rider.transform.parent = transform;
	  	rider.transform.localPosition = Vector3.zero;
	  	RiderController = rider.GetComponent<RiderController>();
	  	RiderAnalyser = rider.GetComponent<RiderAnalyser>();
        }

        if (RiderController != null)
        {
            RiderController.Setup(this, AutoSingleton<SkinsManager>.Instance.GetCurrentSkins(),
                Bike.BikeConfig.HeadMinAngle, Bike.BikeConfig.HeadMaxAngle, Bike.BikeConfig.HeadTargetAngle);
        }
    }
	
	public bool AllWheelsOnGround()
	{
		foreach (var w in _bikeWheels)
		{
			if (!w.IsOnGround()) return false;
		}
		
		return true;
	}

	public bool IsTouchingGround()
	{
		foreach (var w in _bikeWheels)
		{
			if (w.IsOnGround()) return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns 1 − t², where t is forward speed mapped from 0 to the speed limit and clamped to
	/// [0,1]. For example, with a limit of 40, a speed of 20 gives 1 − 0.25 = 0.75. During setup
	/// the limit becomes 8, which overrides mega boost, so the factor reaches 0 at 8 units/s.
	/// Backward speed gives 1.
	/// </summary>
	public float ResistanceFactor()
	{
		float factor = 1f;
		
		if (BikeBoost.IsMegaBoosting())
		{
			factor = Settings._megaBoostFactor;
		}
		
		if (_inSetup)
		{
			factor = 8f / Settings._maxSpeed;
		}
		
		float velocityFactor = Mathf.InverseLerp(0f, Settings._maxSpeed * factor, Velocity.x);
		
		return 1f - velocityFactor * velocityFactor;
	}

	private void OnGameSetupStarted()
	{
		_inSetup = true;
		
		if (!_rigidbody.isKinematic)
		{
			// The 8 units/s push matches the 8 units/s cap that ResistanceFactor applies during
			// setup.
			_rigidbody.velocity = new Vector3(8f, 0f, 0f);
		}
	}
	
	private void OnGameSetupEnded()
	{
		_inSetup = false;
		Input.HasTiltedRight = false;
	}

	private BikeWheel SetupWheel(Transform t)
	{
		return t.GetComponent<BikeWheel>();
	}

	void FixedUpdate() 
	{
		if ((!_crashed) && (!_rigidbody.isKinematic))
		{
			foreach(BikeWheel w in _bikeWheels)
			{
				if (HasGas() || IsBoosting())
				{
					w.Accelerate();
				}
				else
				{
					w.Brake();
				}
			}
		
			float tilt = Input.Tilt;
		
			if (_inSetup)
			{
				float angle = Mathf.DeltaAngle(0f, _rigidbody.rotation.eulerAngles.z);
			
				// Past 30° of roll, input that pushes further the same way (or no input) is
				// dropped and spin is damped. The damping multiplier runs from 0.9 at 30° to 0.6
				// at 50° and beyond; at 40° it is 0.75 per step.
				if ((Mathf.Abs(angle) >= 30f) && (angle * tilt >= 0f))
				{
					tilt = 0f;
					_rigidbody.angularVelocity *= Mathf.Lerp(0.9f, 0.6f, Mathf.InverseLerp(30f, 50f, Mathf.Abs(angle)));
				}
			}
			
			if (tilt != 0f)
			{
				float angularVelocity = _rigidbody.angularVelocity.z;
				float factor = 1f;
			
				// Tilting against the current spin is scaled by _tiltOppositeBoost, so the rider
				// recovers faster. For example, with a tilt velocity of 6, full tilt and a 0.02
				// step, spin rises by 0.12 each step.
				if (tilt * angularVelocity < 0f)
				{
					factor = Settings._tiltOppositeBoost;
				}
			
				_rigidbody.angularVelocity += new Vector3(0f, 0f, Settings._tiltVelocity * tilt * factor * Time.deltaTime);
			}

			// Slam adds _slamForce (negative) to vertical velocity on every step while it is held
			// in the air. The state events and effects fire only on entering or leaving the slam.
			if ((Input.Slam) && (!IsTouchingGround()))
			{
				if (!Slamming)
				{
					Slamming = true;
					GameEvents.OnSlammingStateChanged(Slamming);
					PrefabSingleton<GameSoundManager>.Instance.PlaySlamming();

					if (_slammingFX != null)
					{
						_slammingFX.Play();
					}
				}

				if (_slammingFX != null)
				{
					_slammingFX.transform.rotation = Quaternion.identity;
				}

				_rigidbody.velocity += new Vector3(0f, Settings._slamForce, 0f);
			}
			else if (Slamming)
			{
				// _slamWasLogged is never cleared, so the event is logged at most once per bike.
				if (! _slamWasLogged)
				{
				AutoSingleton<Galtevo>.Instance.LogFlurryEvent("slamPerformed", null);
				_slamWasLogged = true;
				}
				Slamming = false;
				GameEvents.OnSlammingStateChanged(Slamming);
				PrefabSingleton<GameSoundManager>.Instance.StopSlamming();
				
				if (_slammingFX != null) 
				{
					_slammingFX.Stop();
				}
			}
		}
		
		ClampVelocity();
	
		if (BikeBoost.IsBoosting() && (!_rigidbody.isKinematic))
		{
			float megaBoostFactor = BikeBoost.IsMegaBoosting() ? Settings._megaBoostFactor : 1f;
			_rigidbody.AddForce(Settings._boostAcceleration * megaBoostFactor * Settings._mass * ResistanceFactor(), 0f, 0f);
		}
		else if ((Velocity.x < 0f) && (!HasGas()))
		{
			Crash();
		}
		
		// The _hillClimb guard keeps more than one climb coroutine from running at a time.
		if ((Velocity.x <= 1f) && HasGas() && AllWheelsOnGround() && !_hillClimb)
		{
			StartCoroutine(HillClimbCR());
		}
	}

	private IEnumerator HillClimbCR()
	{
		_hillClimb = true;

		// The loop yields once per frame. The force goes from 10 at rest to 100 at 10 units/s, so
		// 5 gives 55; negative speed clamps to 10. It is scaled by mass and resistance, applied
		// along the bike's local x, and stops above 10 units/s or once airborne.
		while (Velocity.x <= 10f && IsTouchingGround())
		{
			float force = Mathf.Lerp(10f, 100f, Velocity.x/10f);
			_rigidbody.AddRelativeForce(force * Settings._mass * ResistanceFactor(), 0f, 0f);
			yield return null;
		}

		_hillClimb = false;
	}

	private void ClampVelocity()
	{
		if ((!_crashed) && (!_rigidbody.isKinematic))
		{
			Vector3 velocity = _rigidbody.velocity;
			float maxSpeed = Settings._maxSpeed;
			// Only horizontal speed is capped; vertical velocity is unbounded.
			velocity.x = Mathf.Clamp(velocity.x, -maxSpeed, maxSpeed);
			_rigidbody.velocity = velocity;
			
			float angularVelocity = _rigidbody.angularVelocity.z;
			float maxAngularVelocity = Settings._tiltVelocityLimit;
			angularVelocity = Mathf.Clamp(angularVelocity, -maxAngularVelocity, maxAngularVelocity);
			// Rebuilding the vector zeroes any x and y spin, so the bike only rotates in its 2D
			// plane.
			_rigidbody.angularVelocity = new Vector3(0, 0, angularVelocity);
		}
	}
	
	void OnCollisionEnter(Collision c)
	{
		HandleCollision(c);
	}
	
	void OnCollisionStay(Collision c)
	{
		HandleCollision(c);
	}
	
	void HandleCollision(Collision c)
	{
		foreach (ContactPoint contact in c.contacts)
		{
			// Only the first contact that involves no wheel collider counts. It throws sparks,
			// then the method returns.
			if ((contact.thisCollider.GetType() != typeof(WheelCollider))
			    && (contact.otherCollider.GetType() != typeof(WheelCollider)))
			{
		    	PrefabSingleton<GameSpecialFXManager>.Instance.PlaySparksFX(contact.point, c.relativeVelocity);
				// A negative dot means the surface pushes against the bike's up side. For example,
				// upside down on flat ground, up (0,−1) against normal (0,1) gives −1, and the
				// bike crashes.
				float dot = Vector3.Dot(_transform.rotation * Vector3.up, contact.normal);
		
				if (dot < 0f)
				{
					Crash();
				}
			
				return;
			}
		}
	}

	public Bounds GetVisualBounds()
	{
		return _visuals[0].renderer.bounds;
	}

	public bool IsBoosting()
	{
		return BikeBoost.IsBoosting();
	}

	public bool HasGas()
	{
		return BikeGas.HasGas();
	}
	
	/// <summary>
	/// Repeat calls do nothing. The camera target is set once per wheel, so the last wheel in the
	/// array ends up followed, and the global crash event reaches BikeEngineSound and BikeStunt.
	/// </summary>
	public void Crash()
	{
		if (!_crashed)
		{
			_crashed = true;

			foreach(Transform t in _visuals)
			{
				t.renderer.enabled = false;
			}
			
			foreach(Transform t in _colliders)
			{
				t.collider.enabled = false;
			}
			
			foreach(BikeWheel w in _bikeWheels)
			{
				w.OnCrash();
				PrefabSingleton<CameraGame>.Instance.SetTarget(w.transform);
			}

			AutoSingleton<ExplosionManager>.Instance.Explode(Position, true, true, false);

			if (RiderController != null)
			{
				RiderController.OnCrash();
			}

			rigidbody.velocity = Vector3.zero;
			rigidbody.detectCollisions   = false;

			GameEvents.OnCrash();
		}
	}

	public Vector3 Position
	{
		get { return _transform.position; }
	}
	
	public Vector3 Velocity
	{
		get { return _rigidbody.velocity; }
	}
	
	public Rigidbody Rigidbody
	{
		get { return _rigidbody; }
	}
	
	public Vector3 Down
	{
		get { return _transform.rotation * Vector3.down; }
	}
	
	public bool IsCrashed()
	{
		return _crashed;
	}

	private void OnDisable()
	{
		GameEvents.GameSetupStartedEvent -= OnGameSetupStarted;
		GameEvents.GameSetupEndedEvent -= OnGameSetupEnded;
	}
}
