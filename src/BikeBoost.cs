using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The boost a landing grants: time for each stunt of the jump. A perfect landing after two
/// stunts or more makes it a megaboost.
/// </summary>
public class BikeBoost : MonoBehaviour
{
	public enum BoostState
	{
		none,
		boost,
		megaBoost
	}

	private const float SecondsPerStunt = 1f;
	private const float MaxSeconds = 5f;

	public event Action<bool> OnLandingMegaboostState;

	private BoostState _state;
	private float _seconds;
	private BikeController _bike;

	private void Awake()
	{
		_bike = GetComponent<BikeController>();
	}

	/// <summary>
	/// How much boost is left, from 0 to 1.
	/// </summary>
	public float GetBoost01()
	{
		return _seconds / MaxSeconds;
	}

	public bool IsBoosting()
	{
		return _state != BoostState.none;
	}

	public bool IsMegaBoosting()
	{
		return _state == BoostState.megaBoost;
	}

	/// <summary>
	/// The queue holds the jump's stunts and, last, its landing.
	/// </summary>
	public void OnLandStunt(Queue<Stunt> stunts, Stunt landing)
	{
		int tricks = stunts.Count - 1;
		bool mega = landing.StuntID == StuntID.perfectLanding && tricks >= 2;
		_seconds = Mathf.Min(MaxSeconds, _seconds + tricks * SecondsPerStunt);
		SetState(mega ? BoostState.megaBoost : BoostState.boost);
		if (mega)
		{
			AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordOverdrive(_bike.Bike);
		}
		if (OnLandingMegaboostState != null)
		{
			OnLandingMegaboostState(mega);
		}
	}

	/// <summary>
	/// A full megaboost, as the overdrive powerup gives.
	/// </summary>
	public void Overdrive()
	{
		_seconds = MaxSeconds;
		SetState(BoostState.megaBoost);
		AutoSingleton<GameStatsManager>.Instance.CurrentRun.RecordOverdrive(_bike.Bike);
	}

	private void FixedUpdate()
	{
		if (_state != BoostState.none)
		{
			_seconds -= Time.deltaTime;
			if (_seconds <= 0f || _bike.IsCrashed())
			{
				_seconds = 0f;
				SetState(BoostState.none);
			}
		}
	}

	private void SetState(BoostState state)
	{
		if (state != _state)
		{
			BoostState previous = _state;
			_state = state;
			GameEvents.OnBoostStateChanged(previous, state);
		}
	}
}
