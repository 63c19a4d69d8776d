using UnityEngine;

/// <summary>
/// A part of the rider that meets the world: the head or the body.
/// </summary>
public class RiderCollider : MonoBehaviour
{
	public bool _isRidersHead;
}
