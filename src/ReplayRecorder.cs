/*
 * Samples the rigidbodies under this object into a Replay at the replay's rate, and logs crash,
 * boost, slam, mine and force-item events into the same replay as they happen. Handlers are hooked
 * in Awake and removed in OnDestroy. They do nothing until StartRecording has created a replay.
 * StopRecording sets a flag the coroutine checks, and the replay stays readable through GetReplay
 * afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReplayRecorder : MonoBehaviour
{
	private Replay _replay;
	private bool _stop = false;

	private void Awake()
	{
		GameEvents.CrashEvent += OnCrash;
		GameEvents.BoostStateChangedEvent += OnBoostStateChanged;
		GameEvents.SlammingStateChangedEvent += OnSlammingStateChanged;
		GameEvents.MineItemCollidedEvent += OnMineItemCollided;
		GameEvents.ForceItemCollidedEvent += OnForceItemCollided;

	}

	void OnDestroy()
	{
		GameEvents.CrashEvent -= OnCrash;
		GameEvents.BoostStateChangedEvent -= OnBoostStateChanged;
		GameEvents.SlammingStateChangedEvent -= OnSlammingStateChanged;
		GameEvents.MineItemCollidedEvent -= OnMineItemCollided;
		GameEvents.ForceItemCollidedEvent -= OnForceItemCollided;
	}

	void OnCrash()
	{
		if (_replay != null)
		{
			_replay.AddEvent(ReplayEvent.Type.crash);
		}
	}

	// events
	void OnBoostStateChanged(BikeBoost.BoostState previous, BikeBoost.BoostState current)
	{
		if (_replay != null)
		{
			if (current == BikeBoost.BoostState.megaBoost)
			{
				_replay.AddEvent(ReplayEvent.Type.overdriveStart);
			}
			else if (previous == BikeBoost.BoostState.megaBoost)
			{
				_replay.AddEvent(ReplayEvent.Type.overdriveStop);
			}
		}
	}


	void OnSlammingStateChanged(bool slamming)
	{
		if (_replay != null)
		{
			_replay.AddEvent(slamming ? ReplayEvent.Type.slamStart : ReplayEvent.Type.slamEnd);
		}
	}

	void OnMineItemCollided()
	{
		if (_replay != null)
		{
			_replay.AddEvent(ReplayEvent.Type.mineItem);
		}
	}

	void OnForceItemCollided(bool entered)
	{
		if (_replay != null)
		{
			_replay.AddEvent(entered ? ReplayEvent.Type.forceItemStart : ReplayEvent.Type.forceItemStop);
		}
	}

	public void StartRecording()
	{
		_stop = false;
		// Each start replaces the previous replay with a new, empty one.
		_replay = new Replay();
		StartCoroutine(RecordReplayCR());
	}

	public void StopRecording()
	{
		_stop = true;
	}

	IEnumerator RecordReplayCR()
	{
		int rate = _replay.Rate();
		int fixUpdateRate = Device.GetFixedUpdateRate();
		// Integer division: with 50 fixed updates per second and a rate of 10, div is 5, so one
		// sample is taken every fifth fixed step.
		int div = fixUpdateRate / rate;

		Dictionary<Transform, string> transforms = new Dictionary<Transform, string>();

		Rigidbody[] rigidBodies = GetComponentsInChildren<Rigidbody>();
		for (int i = 0; i < rigidBodies.Length; ++i)
		{
			Rigidbody rigidBody = rigidBodies[i];
			Transform trans = rigidBody.transform;

			// This path is the key that ReplayPuppet later resolves on the ghost bike.
			transforms.Add(trans, trans.GetPath());
		}
		while (true)
		{
			foreach (Transform trans in transforms.Keys)
			{
				_replay.AddSample(transforms[trans], new ReplayFrame(trans));
			}
			// A stop during the wait ends the loop without a further sample.
			for (int i = 0; i < div && !_stop; ++i)
			{
				yield return new WaitForFixedUpdate();
			}
			if (_stop)
			{
				break;
			}
		}
	}

	public Replay GetReplay()
	{
		return _replay;
	}
}
