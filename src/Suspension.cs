using UnityEngine;

public class LinearSuspension : MonoBehaviour
{
 public Vector2 _facing;
 public Transform _target;
 
 private Transform _transform;
 
 public void Awake()
 {
  _transform = transform;   
 }
 
 private void LateUpdate()
 {
  // translate transform to follow target in 2-d
  _transform.position = new Vector3(_target.position.x, _target.position.y, _transform.position.z);
 }
}

public class RotatingSuspension : MonoBehaviour
{
 public Vector2 _facing;
 public Transform _target;
 
 public float _assetAngle;
 
 private Transform _transform;
 
 private void Awake()
 {
  _transform = transform;
 }
 
 private void LateUpdate()
 {
  // calculate rotation in local space
  Vector3 v = _target.position - _transform.position;
  // The offset is moved into the parent's rotation space so the angle is relative to the parent. A
  // parent is required.
  v = Quaternion.Inverse(_transform.parent.rotation) * v;

  Vector2 v2 = new Vector2(v.x, v.y);
  
  // Vector2.Angle is unsigned (0 to 180); the cross product's sign makes a clockwise target
  // negative. With _facing (1,0) and the target straight up, the result is 90 + _assetAngle.
  float angle = Mathf.Sign(_facing.x * v2.y - _facing.y * v2.x) * Vector2.Angle(_facing, v2) + _assetAngle;
  
  // apply
  Quaternion rotation = Quaternion.Euler(0, 0, angle);
  
  _transform.localRotation = rotation;
 }
}
