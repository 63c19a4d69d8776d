using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bike's missions, a row each, over the stamps toward the next missions reward: one stamp of
/// GetStampProgressCeiling per completed mission. Animated, it stamps the completed missions one
/// at a time, raises OnProgressFull as the stamps fill the row, and then shows the bike's missions
/// as they are now, the new ones highlighted.
/// </summary>
public class MetroPanelMissions : MetroWidget
{
	private const float StampDelay = 0.5f;

	public event Action OnProgressFull;

	private MetroLayout _entries;
	private MetroLayout _stampsRow;
	private int _stamps;
	private int _finalStamps;
	private bool _animated;
	private bool _paused;

	public bool IsAnimating { get; private set; }

	public static MetroPanelMissions Create(List<Mission> missions, Bike bike, int stamps, bool animated)
	{
		MetroPanelMissions panel = new GameObject(typeof(MetroPanelMissions).ToString()).AddComponent<MetroPanelMissions>();
		panel._stamps = stamps;
		panel._finalStamps = stamps + missions.FindAll(m => m.Completed).Count;
		panel._animated = animated;

		MetroLayout layout = MetroLayout.Create(Direction.vertical);
		panel.Add(layout);
		MetroLayout title = MetroLayout.Create(Direction.horizontal);
		layout.Add(title);
		title.Add(MetroIconBike.Create(bike, 1f).SetMass(0.3f));
		title.Add(MetroLabel.Create("txt_missions").SetStyle(MetroStyle.CenteredTitle));
		panel._entries = MetroLayout.Create(Direction.vertical);
		panel._entries.SetMass(MissionManager.MissionsPerBike);
		layout.Add(panel._entries);
		panel._stampsRow = MetroLayout.Create(Direction.horizontal);
		layout.Add(panel._stampsRow);

		panel.ShowMissions(missions, new List<Mission>());
		panel.ShowStamps();
		return panel;
	}

	/// <summary>
	/// A panel made not animated goes straight to the end.
	/// </summary>
	public void StartAnim(Bike bike, List<Mission> newMissions)
	{
		if (!_animated)
		{
			StopAnim(bike, newMissions);
			return;
		}
		IsAnimating = true;
		StartCoroutine(AnimCR(bike, newMissions));
	}

	public void StopAnim(Bike bike, List<Mission> newMissions)
	{
		StopAllCoroutines();
		_paused = false;
		_stamps = _finalStamps;
		ShowStamps();
		ShowMissions(bike.CurrentMissions, newMissions);
		IsAnimating = false;
	}

	public void PauseAnim()
	{
		_paused = true;
	}

	public void ResumeAnim()
	{
		_paused = false;
	}

	private IEnumerator AnimCR(Bike bike, List<Mission> newMissions)
	{
		int ceiling = MissionManager.GetStampProgressCeiling();
		while (_stamps < _finalStamps)
		{
			yield return new WaitForSeconds(StampDelay);
			while (_paused)
			{
				yield return null;
			}
			_stamps++;
			ShowStamps();
			PrefabSingleton<GameSoundManager>.Instance.PlayStampSound();
			if (_stamps % ceiling == 0 && OnProgressFull != null)
			{
				OnProgressFull();
			}
		}
		yield return new WaitForSeconds(StampDelay);
		while (_paused)
		{
			yield return null;
		}
		ShowMissions(bike.CurrentMissions, newMissions);
		IsAnimating = false;
	}

	private void ShowMissions(List<Mission> missions, List<Mission> newMissions)
	{
		_entries.Clear();
		foreach (Mission mission in missions)
		{
			_entries.Add(MetroPanelMissionEntry.Create(mission, newMissions.Contains(mission)));
		}
		Reflow();
	}

	/// <summary>
	/// A full row stays full until the next stamp starts a new one.
	/// </summary>
	private void ShowStamps()
	{
		int ceiling = MissionManager.GetStampProgressCeiling();
		int filled = (_stamps > 0) ? (_stamps - 1) % ceiling + 1 : 0;
		_stampsRow.Clear();
		for (int i = 0; i < ceiling; i++)
		{
			_stampsRow.Add((i < filled) ? (MetroWidget)MetroIcon.Create(GameSpriteID.MISSIONSTAMP) : MetroSpacer.Create());
		}
		Reflow();
	}
}
