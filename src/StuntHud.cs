using UnityEngine;

/// <summary>
/// Names each stunt of the bike for a moment, over the run.
/// </summary>
public class StuntHud : MonoBehaviour
{
	private const float ShowSeconds = 1f;

	private MetroLabel _label;
	private float _hideAt;

	public void Setup(BikeController bike)
	{
		transform.parent = PrefabSingleton<CameraGUI>.Instance.transform;
		_label = MetroLabel.Create(string.Empty);
		_label.transform.parent = transform;
		GameEvents.StuntEvent += OnStunt;
	}

	private void OnDestroy()
	{
		GameEvents.StuntEvent -= OnStunt;
	}

	private void OnStunt(Stunt stunt)
	{
		_label.SetText(stunt.StuntID.ToString());
		_hideAt = Time.time + ShowSeconds;
	}

	private void Update()
	{
		if (Time.time >= _hideAt)
		{
			_label.SetText(string.Empty);
		}
	}
}
