using UnityEngine;

/// <summary>
/// The camera of the run. It follows its target, a little ahead of it, and frames the secondary
/// target too when there is one.
/// </summary>
public class CameraGame : PrefabSingleton<CameraGame>
{
	private static readonly Vector3 Lead = new Vector3(5f, 2f, -10f);

	private Transform _target;
	private Transform _secondaryTarget;

	public float HalfScreenHeight
	{
		get { return 10f; }
	}

	public float HalfScreenWidth
	{
		get { return HalfScreenHeight * Screen.width / Screen.height; }
	}

	public void SetTarget(Transform target)
	{
		_target = target;
	}

	public void SetSecondaryTarget(Transform target)
	{
		_secondaryTarget = target;
	}

	private void LateUpdate()
	{
		if (_target == null)
		{
			return;
		}
		Vector3 focus = _target.position;
		if (_secondaryTarget != null)
		{
			focus = Vector3.Lerp(focus, _secondaryTarget.position, 0.5f);
		}
		transform.position = new Vector3(focus.x, focus.y, 0f) + Lead;
	}
}
