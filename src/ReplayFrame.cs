using UnityEngine;

/// <summary>
/// Where a recorded part was at one sample: its position in the plane and its turn about z.
/// </summary>
public class ReplayFrame
{
	private Vector2 _position;
	private float _angle;

	public ReplayFrame(Transform transform)
		: this(transform.position, transform.eulerAngles.z)
	{
	}

	public ReplayFrame(Vector2 position, float angle)
	{
		_position = position;
		_angle = angle;
	}

	public Vector2 Position()
	{
		return _position;
	}

	public float Angle()
	{
		return _angle;
	}

	public Quaternion Rotation()
	{
		return Quaternion.Euler(0f, 0f, _angle);
	}
}
