using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows notifications one at a time at the top of the screen, over the page on top, for a few
/// seconds each: a mission completed during the run, and those the game asks for.
/// </summary>
public class MetroWidgetNotificationManager : AutoSingleton<MetroWidgetNotificationManager>
{
	private const float ShowDuration = 2.5f;

	private Queue<MetroWidgetNotification> _waiting = new Queue<MetroWidgetNotification>();
	private bool _showing;

	protected override void OnAwake()
	{
		GameEvents.MissionCompletedEvent += OnMissionCompleted;
	}

	private void OnDestroy()
	{
		GameEvents.MissionCompletedEvent -= OnMissionCompleted;
	}

	public void ShowAchievement(string text, string icon, float iconScale)
	{
		Show(MetroWidgetNotification.Create(text, icon, iconScale));
	}

	private void OnMissionCompleted(Mission mission)
	{
		Show(MetroWidgetNotification.Create(mission.Description, MenuSpriteID.ICONCHECKMARK, 1f));
	}

	private void Show(MetroWidgetNotification notification)
	{
		notification.transform.parent = transform;
		notification.SetActive(false);
		_waiting.Enqueue(notification);
		if (!_showing)
		{
			StartCoroutine(ShowCR());
		}
	}

	/// <summary>
	/// A notification goes with the page it is shown on, should that page leave first.
	/// </summary>
	private IEnumerator ShowCR()
	{
		_showing = true;
		while (_waiting.Count > 0)
		{
			MetroWidgetNotification notification = _waiting.Dequeue();
			CameraGUI camera = PrefabSingleton<CameraGUI>.Instance;
			MetroMenuPage page = AutoSingleton<MetroMenuStack>.Instance.Peek();
			float width = notification.Width * camera.ScreenWidth;
			float height = notification.Height * camera.ScreenHeight;
			notification.transform.parent = (page != null) ? page.transform : transform;
			notification.transform.localPosition = new Vector3(0f, camera.HalfScreenHeight - height / 2f, -1f);
			notification.SetActive(true);
			notification.Layout(new Rect(-width / 2f, -height / 2f, width, height));
			yield return new WaitForSeconds(ShowDuration);
			if (notification != null)
			{
				notification.Destroy();
			}
		}
		_showing = false;
	}
}
