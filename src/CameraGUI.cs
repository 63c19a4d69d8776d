using System.Collections;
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

	private const float ShakeDuration = 0.3f;
	private const float ShakeAmplitude = 0.2f;

	private bool _shaking;

	/// <summary>
	/// Jolts the view for a moment, as when a stamp lands; a shake under way goes on alone.
	/// </summary>
	public void Shake()
	{
		if (!_shaking)
		{
			StartCoroutine(ShakeCR());
		}
	}

	private IEnumerator ShakeCR()
	{
		_shaking = true;
		Vector3 rest = transform.localPosition;
		RealtimeDuration duration = new RealtimeDuration(ShakeDuration);
		while (!duration.IsDone())
		{
			float amplitude = ShakeAmplitude * (1f - duration.Value01());
			transform.localPosition = rest + new Vector3(Random.Range(-amplitude, amplitude), Random.Range(-amplitude, amplitude), 0f);
			yield return null;
		}
		transform.localPosition = rest;
		_shaking = false;
	}
}
