/*
 * Abstract input base: subclasses write _tilt and _slam, which are exposed read-only; Awake clears
 * HasTiltedRight.
 */
using UnityEngine;

public abstract class BikeInputController : MonoBehaviour
{
	public bool InputEnabled { get; set; }
	
 protected float _tilt;
 protected bool _slam;
 
 public float Tilt
 {
  get { return _tilt; }
 }
 
 public bool HasTiltedRight { get; set; }
 
 public bool Slam
 {
  get { return _slam; }
 }

	private void Awake()
	{
		HasTiltedRight = false;
	}
}
