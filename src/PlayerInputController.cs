using UnityEngine;

/// <summary>
/// The player's hands on the bike: the left arrow leans back, the right arrow leans forward (the
/// other way round with inverted controls), and space or the down arrow slams.
/// </summary>
public class PlayerInputController : BikeInputController
{
	private void Update()
	{
		if (!InputEnabled)
		{
			_tilt = 0f;
			_slam = false;
			return;
		}
		float tilt = (Input.GetKey(KeyCode.LeftArrow) ? 1f : 0f) - (Input.GetKey(KeyCode.RightArrow) ? 1f : 0f);
		if (AutoSingleton<PersistenceManager>.Instance.UseInvertedControl)
		{
			tilt = -tilt;
		}
		if (tilt < 0f)
		{
			HasTiltedRight = true;
		}
		_tilt = tilt;
		_slam = Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.DownArrow);
	}
}
