using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stretch of the ground's surface, as points along it; CurveBoxCollider makes it solid.
/// </summary>
public class Curve : MonoBehaviour
{
	private List<CurvePoint> _points = new List<CurvePoint>();

	public void AddPoint(Vector3 position, Vector3 normal)
	{
		_points.Add(new CurvePoint(position, normal));
	}

	public List<CurvePoint> GetPoints()
	{
		return _points;
	}
}
