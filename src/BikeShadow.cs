using UnityEngine;

/// <summary>
/// The bike's shadow on the ground right under it.
/// </summary>
public class BikeShadow : MonoBehaviour
{
	private BikeController _bike;

	public void Setup(BikeController bike)
	{
		_bike = bike;
	}

	private void LateUpdate()
	{
		if (_bike != null)
		{
			float x = _bike.Position.x;
			transform.position = new Vector3(x, AutoSingleton<GroundManager>.Instance.GetGroundHeight(x), 1f);
		}
	}
}
