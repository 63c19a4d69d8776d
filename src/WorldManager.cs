using UnityEngine;

/// <summary>
/// The world of the run, seen through the game camera.
/// </summary>
public class WorldManager : AutoSingleton<WorldManager>
{
	private Vector3 _lastCameraPosition;
	private Vector3 _deltaCameraPosition;

	/// <summary>
	/// How far the game camera moved during the last frame.
	/// </summary>
	public Vector3 GetDeltaCameraPosition()
	{
		return _deltaCameraPosition;
	}

	private void LateUpdate()
	{
		Vector3 position = PrefabSingleton<CameraGame>.Instance.transform.position;
		_deltaCameraPosition = position - _lastCameraPosition;
		_lastCameraPosition = position;
	}
}
