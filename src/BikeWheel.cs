/*
 * Drives one bike wheel: Setup builds an anchor → pivot → wheel hierarchy, moves the model's
 * children under the pivot, and adds a separate WheelCollider as a sibling in the bike hierarchy.
 * Accelerate and Brake only set target torques, which FixedUpdate eases the collider toward while
 * stretching the suspension with downward speed. LateUpdate moves the visible pivot onto the
 * collider's ground hit, spins the model from the collider's rpm and fires dust, chunk, skid and
 * boost-trail effects. OnCrash turns the wheel into a free rigidbody, after which both update
 * loops stop driving it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BikeWheel : MonoBehaviour
{
 // INHERITED SETTINGS: motor torque, brake, axle radius ///////////////////////
 private WheelCollider _wheelCollider;
 /// <summary>
 /// Half the unrotated renderer width, measured in Setup; SetupWheel, the emitters and the pivot
 /// placement all depend on it being set first.
 /// </summary>
 private float _radius;
 private float _invCircumference;
 /// <summary>
 /// Moves along the anchor's local y to show suspension travel; the wheel model and effects hang
 /// under it.
 /// </summary>
 private Transform _pivotTransform;
 private BikeController _bike;
 /// <summary>
 /// Time.time of the last dust burst, used to limit dust to one burst per 0.1 s.
 /// </summary>
 private float _timeLastEmit;
 /// <summary>
 /// Ground contact from the previous LateUpdate, so ground chunks fire only on the first frame of a
 /// landing.
 /// </summary>
 private bool _hitLastFrame;
 private bool _crashed;
 private bool _freeWheeling;
 
 // FX /////////////////////////////////////////////////////////////////////////
 private ParticleEmitter _dustFX;
 private ParticleEmitter _groundChunkFX;
 private EmitterController _skidEM;
 private TrailRenderer _trailFX;
 
 /// <summary>
 /// Targets set by Accelerate/Brake; FixedUpdate blends the collider's actual torques toward them.
 /// </summary>
 private float _targetTorque;
 private float _targetBrake;
 
 public void SetFreeWheeling(bool freeWheeling)
 {
  _freeWheeling = freeWheeling;
 }

 private void SetupWheel() 
 {
  // Reads transform.parent and transform.localPosition, so it must run before Setup reparents the
  // wheel under the pivot; the collider then sits in the bike hierarchy instead of following the
  // visual pivot.
  GameObject collider = new GameObject(name + " Collider");
  collider.layer = LayerMask.NameToLayer("Bike");
  collider.transform.parent = transform.parent; 
  collider.transform.localPosition = transform.localPosition;
  collider.transform.localRotation = transform.localRotation;
  collider.transform.Rotate(new Vector3(0, 90, 0));
  
  WheelCollider c = collider.AddComponent<WheelCollider>();
  c.tag = "BikeWheelCollider";
  
  c.suspensionDistance = _bike.Settings._suspensionDistance;
  
  // move it up quite a bit because we are scaling suspension distance
  collider.transform.position += new Vector3(0, _bike.Settings._suspensionDistance, 0);
  
  JointSpring spring =  c.suspensionSpring;
  spring.spring = _bike.Settings._suspensionSpring;
  spring.damper = _bike.Settings._suspensionDamper;
  c.suspensionSpring = spring;

  // GetRadius returns _radius, so Setup must measure it before calling this.
  c.radius = GetRadius();
  _wheelCollider = c;
 }
 
 public void Setup(BikeController bike)
 {
  _bike = bike;
  
  // Bounds are world-space, so rotation is cleared before measuring; the saved rotation goes to
  // the anchor instead.
  Quaternion rotation = transform.rotation;
  transform.rotation = Quaternion.identity;
  
  _radius = renderer.bounds.extents.x;

  Transform anchor = new GameObject(name + " Anchor").transform;
  anchor.position = transform.position;
  anchor.rotation = rotation;
  anchor.parent = transform.parent;
  
  _pivotTransform = new GameObject(name + " Pivot").transform;
  _pivotTransform.position = anchor.position;
  _pivotTransform.parent = anchor;
  
  // this is a hack to fix evil axes from blender
  List<Transform> zombies = new List<Transform>();
  
  // Children are copied into a list first because reparenting them while enumerating the transform
  // would change the collection being walked.
  foreach(Transform child in transform)
  {
   zombies.Add(child);
  }
  
  foreach(Transform zombie in zombies)
  {
   zombie.parent = _pivotTransform;
  }
  
  _crashed = false;
  
  // inherited settings
  float circumference = 2 * Mathf.PI * _radius;
  // Torques are divided by circumference: radius 0.5 gives about 3.14, inverse about 0.318, so a
  // motor torque of 100 becomes about 31.8 before the resistance factor.
  _invCircumference = 1 / circumference;

  SetupWheel();
  
  // Keeps the current world pose; the wheel now moves with the pivot.
  transform.parent = _pivotTransform;

  _dustFX = SetupEmitter(AutoSingleton<LocationManager>.Instance.GetDustFXPrefab(), -0.75f, 2.5f);
  _groundChunkFX = SetupEmitter(AutoSingleton<LocationManager>.Instance.GetGroundChunkFXPrefab(), 0f, -1f);

  _skidEM = AutoSingleton<LocationManager>.Instance.GetSkidEmitterController();
  if (_skidEM != null) {
   _skidEM.Reset();
  }

  _trailFX = SetupTrail(PrefabSingleton<GameSpecialFXManager>.Instance._boostTrailPrefab);
 }
 
 private ParticleEmitter SetupEmitter(Transform prefab, float offsetX, float offsetZ)
 {
  Transform fx = Instantiate(prefab, Vector3.zero, Quaternion.identity) as Transform;
  
  if(fx != null)
  {
   fx.parent = _pivotTransform;
   // Placed at the bottom of the wheel (-_radius) so effects start at the contact point.
   fx.localPosition = new Vector3(offsetX, -_radius, offsetZ);
   
   return fx.particleEmitter;
  }
  
  return null;
 }
 
 private TrailRenderer SetupTrail(Transform prefab)
 {
  Transform fx = (Transform)Instantiate(prefab, Vector3.zero, Quaternion.identity);
  
  if(fx != null)
  {
   fx.parent = _pivotTransform;
   fx.localPosition = new Vector3(0, 0, 1);

   return fx.GetComponent<TrailRenderer>();
  }
  
  return null;
 }
 
 private void PlayDustFX()
 {
  if(_dustFX != null)
  {
   Vector3 vel = _bike.Velocity;
   // Horizontal bike velocity plus a fixed kick: velocity (10, 3, 0) becomes (8, 1, 0), then (7.2,
   // 0.9, 0) after the 0.9 scale.
   vel.y = 0;  
   vel += new Vector3(-2, 1, 0f);
   
   _dustFX.worldVelocity = vel * 0.9f;
   _dustFX.Emit();
  }
 }
 
 private void PlayGroundChunkFX()
 {
  if(_groundChunkFX != null)
  {
   Vector3 vel = _bike.Velocity;
   vel.y = 0;
   vel += new Vector3(-2, 4, 0f);
   
   _groundChunkFX.worldVelocity = vel;
   _groundChunkFX.Emit();
  }
 }
 
 private void PlaySkidFX(Vector3 position, float slip)
 {
  if(_skidEM != null)
  {
   // Only backward forward-slip below -0.1 emits; slip -0.2 gives an x velocity of -10.
   if(slip < -0.1f)
   {
    _skidEM.EmitWithVelocity(position, new Vector3(slip * 50, UnityEngine.Random.Range(-1.0f, 5.0f), 0));
   }
  }
 }
 
 public void Accelerate()
 {
  // Sets targets only; the collider's torque reaches them gradually in FixedUpdate. Accelerate
  // clears the brake and Brake clears the torque.
  _targetTorque = _bike.Settings._motorTorque * _invCircumference * _bike.ResistanceFactor();
  _targetBrake = 0.0f;
 }
 
 public void Brake()
 {
  _targetTorque = 0.0f;
  _targetBrake = _bike.Settings._brakeTorque * _invCircumference;
 }
 
 public float GetRadius()
 {
  return _radius;
 }
 
 public bool IsOnGround()
 {
  return _wheelCollider.isGrounded;
 }
 
 private void FixedUpdate () 
 {
  if(!_crashed && _bike != null)
  { 
   Vector3 v = _bike.Velocity;
   // The magnitude is scaled by 0.033.
   float speed = v.magnitude * 0.033f; // converting km/h into m/s and screen units
   
   // Cosine between the direction of motion and the bike's down vector, clamped to 0, so only
   // downward motion lengthens the suspension.
   float velCos = Mathf.Max( 0, Vector3.Dot(_bike.Velocity.normalized, _bike.Down) ); 
   
   float min = _bike.Settings._suspensionDistance;
   // Never below the configured distance. Example: min 0.2, magnitude 30 (scaled 0.99), moving
   // straight down gives max 0.99.
   float max = Mathf.Max( min, velCos * speed );
   
   _wheelCollider.suspensionDistance = max;
   
   // XXX stupid hack to get the damper to respond nicely as suspension distance is adjusted
   float damper = _bike.Settings._suspensionDamper;
   // Equals 1 at rest and falls as travel grows; in the example above 0.2 / 0.99 ≈ 0.2, so the
   // damper drops to about a fifth.
   float damperScale = min/max;
    
   JointSpring spring = _wheelCollider.suspensionSpring;
   spring.damper = damper * damperScale;
   _wheelCollider.suspensionSpring = spring;
   
   
   if(_freeWheeling)
   {
    _wheelCollider.motorTorque = 0;
    _wheelCollider.brakeTorque = 0;
   }
   else
   {
    // Lerps by 3 × deltaTime each physics step; with a 0.02 s step that closes 6% of the remaining
    // gap per step.
    _wheelCollider.motorTorque = Mathf.Lerp(_wheelCollider.motorTorque, _targetTorque, 3.0f * Time.deltaTime);
    _wheelCollider.brakeTorque = Mathf.Lerp(_wheelCollider.brakeTorque, _targetBrake, 3.0f *Time.deltaTime);
   }  

  }
  else
  {
   // A crashed wheel, or one whose Setup has not yet given it a bike, gets no drive or brake.
   _wheelCollider.motorTorque = 0;
   _wheelCollider.brakeTorque = 0;
  }
 }

 private void LateUpdate()
 {
  if(_wheelCollider != null && !_crashed)
  {
   // raycast from wheel center
   WheelHit hit;
   bool didHit = _wheelCollider.GetGroundHit(out hit);
   
   if(didHit)
   {
    float lastY = _pivotTransform.localPosition.y;
    
    Vector3 pos = _pivotTransform.position;
    Vector3 hitPos = hit.point;
    
    // manually position pivot so it fits on the ground (and elsewhere)
    _pivotTransform.position = new Vector3(hitPos.x, hitPos.y + _radius, pos.z);

    Vector3 pivotLocalPos = _pivotTransform.localPosition;
    // Clearing local x keeps the pivot on the anchor's local y axis.
    pivotLocalPos.x = 0;
    
    // and apply suspension
    pivotLocalPos.y = Mathf.Lerp(lastY, Mathf.Max(pivotLocalPos.y, -_bike.Settings._suspensionDistance), 20.0f * Time.deltaTime);

    _pivotTransform.localPosition = pivotLocalPos;
    
    // dust FX
    float t = Time.time;
    // Rate-limited to 0.1 s, and only while the bike moves right faster than 2 units.
    if(t - _timeLastEmit > 0.1f)
    {
     if(_bike.Velocity.x > 2)
     {
      PlayDustFX();
      _timeLastEmit = t;
     }
    }
    
    // ground chunk FX
    if(!_hitLastFrame)
    {
     PlayGroundChunkFX();
    }
    
    // skid
    PlaySkidFX(hitPos, hit.forwardSlip);
   }
   else
   {
    // fall down towards maximum travel
    _pivotTransform.localPosition = Vector3.Lerp(_pivotTransform.localPosition, new Vector3(_pivotTransform.localPosition.x, -_bike.Settings._suspensionDistance, 0), 3.0f * Time.deltaTime);
   }
   
   // rotate wheel around axle
   float zRotation = transform.rotation.eulerAngles.z;
   // Converts rpm to degrees: rpm × 360 / 60 = rpm × 6 degrees per second. At 100 rpm and dt 0.02
   // that is 12°, subtracted so forward rolling turns clockwise.
   zRotation -= _wheelCollider.rpm * Time.deltaTime * 6;
          
   // Sets world rotation about z only, dropping any x or y tilt.
   transform.rotation = Quaternion.Euler(0, 0, zRotation);
   
   // Updated last so next frame's chunk test sees this frame's contact.
   _hitLastFrame = didHit;
  }
  
  // boost FX
  if(_trailFX != null)
  {
   if(_bike.IsBoosting())
   {
    // The trail grows toward 0.2 while boosting and shrinks toward 0 twice as fast afterwards.
    _trailFX.time = Mathf.Lerp(_trailFX.time, 0.2f, 5.0f * Time.deltaTime);
   }
   else
   {
    _trailFX.time = Mathf.Lerp(_trailFX.time, 0.0f, 10.0f * Time.deltaTime);
   }
  }
 }
 
 public void OnCrash()
 {
  // Runs only once; afterwards FixedUpdate zeroes torques and LateUpdate stops placing the pivot.
  if(!_crashed)
  {
   _crashed = true;
   
   // detach
   transform.parent = null;
   
   // add physics
   gameObject.AddComponent<Rigidbody>();
   
   // stay in plane, spin only around z
   rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
   rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
   
   // add collider
   SphereCollider s = gameObject.AddComponent<SphereCollider>();
   // SphereCollider radius is in local units: a world radius of 0.5 at scale 2 becomes 0.25.
   s.radius = _radius / transform.localScale.x;
   
   gameObject.GetComponent<SphereCollider>().tag = "BikeWheelCollider";
   
   // add material
   collider.material = AutoSingleton<BikePhysics>.Instance.Tire;
   
   // add some force
   rigidbody.velocity = new Vector3(UnityEngine.Random.Range(-5.0f, 5.0f), UnityEngine.Random.Range(5.0f, 10.0f), 0);
  }
 }
}
