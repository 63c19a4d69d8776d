using UnityEngine;

/// <summary>
/// The orthographic camera that shows the UI: the screen is 2 * HalfScreenHeight units tall and as
/// wide as its aspect makes it.
/// </summary>
public class CameraGUI : MonoBehaviour
{
	public float HalfScreenHeight
	{
		get { return 10f; }
	}

	public float HalfScreenWidth
	{
		get { return HalfScreenHeight * Screen.width / Screen.height; }
	}

	public float ScreenWidth
	{
		get { return 2f * HalfScreenWidth; }
	}

	public float ScreenHeight
	{
		get { return 2f * HalfScreenHeight; }
	}
}
