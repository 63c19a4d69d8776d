/*
 * Builds a ghost from a bike's visual instance and a ghost rider, then plays a recorded replay on
 * it. Create maps each recorded transform path onto the ghost's hierarchy, applies skins,
 * optionally dims the renderers, adds an indicator widget, and attaches this component through
 * Setup. Setup stores the samples and finds the wheels. Play starts a coroutine that steps through
 * frames at the replay's rate, fires recorded events as effects and sounds, interpolates every
 * sampled transform between adjacent frames, and spins the wheels from the bike's x travel. IsOver
 * becomes true once the last frame has been played.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReplayPuppet : MonoBehaviour
{
	private Replay _replay;
	private Dictionary<Transform, List<ReplayFrame>> _samples;

	private List<Transform> _wheels;
	private float _invWheelCircumference;
	private Transform _bikeTransform;
	private Transform _target;
	private int _distance;

	public bool IsOver { get; private set; }

	/// <summary>
	/// Looks up the head and body skin configs by name and forwards them to the other overload, so
	/// the dictionary must hold both keys.
	/// </summary>
	public static ReplayPuppet Create(Bike bike, Replay replay, float zOffset, string displayName, Dictionary<SkinSection, string> skins, bool fade, int distance = 0)
	{
		Dictionary<SkinSection, SkinConfig> skinConfigs = new Dictionary<SkinSection, SkinConfig>();
		skinConfigs.Add(SkinSection.head, Database.SkinsDB.GetSkinConfig(skins[SkinSection.head]));
		skinConfigs.Add(SkinSection.body, Database.SkinsDB.GetSkinConfig(skins[SkinSection.body]));
		return Create(bike, replay, zOffset, displayName, skinConfigs, fade, distance);
	}

	public static ReplayPuppet Create(Bike bike, Replay replay, float zOffset, string displayName, Dictionary<SkinSection, SkinConfig> skins, bool fade, int distance = 0)
	{
		GameObject bikeGhost = bike.VisualInstance;
		bikeGhost.transform.position = Vector3.forward * zOffset;
		bikeGhost.name = "Bike";

		GameObject riderGhost = Instantiate(Resources.Load("Basic/GhostRider"), Vector3.forward * zOffset, Quaternion.identity) as GameObject;
		riderGhost.name = "Rider";
		// While the rider is parented here, the sample lookup and the fade pass below both reach
		// its transforms and renderers through the bike.
		riderGhost.transform.parent = bikeGhost.transform;

		Dictionary<Transform, List<ReplayFrame>> samples = new Dictionary<Transform, List<ReplayFrame>>();

		//get transforms we have samples for
		Dictionary<string, List<ReplayFrame>> replaySamples = replay.GetSamples();
		foreach (string transFullName in replaySamples.Keys)
		{
			int firstPartIdx = transFullName.IndexOf('/');
			// A key such as "A/B/C" drops everything up to the first slash and is looked up as
			// "B/C" under the ghost bike. A key with no slash maps to the bike root. Keys that
			// find no transform are skipped.
			Transform trans = firstPartIdx >= 0 ? bikeGhost.transform.Find(transFullName.Remove(0, firstPartIdx + 1)) : bikeGhost.transform;
			if (trans != null)
			{
				samples.Add(trans, replaySamples[transFullName]);
			}
		}

		RiderController riderController = riderGhost.GetComponent<RiderController>();

		SkinConfig headSkin = skins[SkinSection.head];
		SkinConfig bodySkin = skins[SkinSection.body];

		riderController.ApplySkin(headSkin);
		riderController.ApplySkin(bodySkin);

		if (fade)
		{
			Renderer[] renderers = bikeGhost.GetComponentsInChildren<Renderer>();
			foreach (Renderer renderer in renderers)
			{
				Color color = renderer.material.color;
				// The whole color is scaled, alpha included, so (1,1,1,1) becomes
				// (0.75,0.75,0.75,0.75); renderer.material gives each renderer its own material
				// instance.
				color *= 0.75f;
				renderer.material.color = color;
			}
		}

		bikeGhost.name = "GhostBike";
		riderGhost.name = "GhostRider";
		// The rider is detached after its transforms were collected, so those references still
		// drive it while it moves on its own.
		riderGhost.transform.parent = null;

		Transform target = riderController._butt;
		MetroWidgetGhostIndicator.Create(target, displayName, "RiderSprite/" + headSkin.Path + "/Helmet", distance);


		// Setup returns this, so the new component can be returned directly.
		ReplayPuppet replayPuppet = bikeGhost.AddComponent<ReplayPuppet>().Setup(replay, samples, target, distance);

		return replayPuppet;
	}

	private ReplayPuppet Setup(Replay replay, Dictionary<Transform, List<ReplayFrame>> samples, Transform target, int distance)
	{
		_bikeTransform = transform;
		_target = target;
		_distance = distance;
		_replay = replay;
		_samples = samples;

		gameObject.SetLayer(0);

		_wheels = new List<Transform>();

		Transform pivot = _bikeTransform.Find("Pivot");
		// Only direct children of "Pivot" whose names contain "Wheel" are collected.
		foreach (Transform child in pivot)
		{
			if (child.name.Contains("Wheel"))
			{
				_wheels.Add(child);
			}
		}

		if (_wheels.Count <= 0)
		{
			Debug.LogWarning("Giving up on rotating wheels on bike: " + name);
		}
		else
		{
			// The radius is the x half-extent of the first wheel's bounds. With a radius of 0.5
			// the circumference is about 3.14, so _invWheelCircumference is about 0.318 turns per
			// unit.
			float wheelRadius = RendererBounds.ComputeBounds(_wheels[0]).extents.x;
			_invWheelCircumference = 1f / (2f * Mathf.PI * wheelRadius);
		}


		return this;
	}

	public Transform GetTarget()
	{
		return _target;
	}

	public void Play()
	{
		StartCoroutine(PlayReplayCR());
	}

	IEnumerator PlayReplayCR()
	{
		IsOver = false;
		int len = _replay.GetLength();
		int rate = _replay.Rate();
		float invRate = 1f / rate;

		// Playback starts at 1 because each step interpolates between samples[i - 1] and
		// samples[i].
		int i = 1;

		int eventIdx = 0;

		float startingTime = Time.time;
		float time = startingTime;

		List<ReplayEvent> events = _replay.GetEvents();

		ParticleSystem megaBoostFX = PrefabSingleton<GameSpecialFXManager>.Instance.AddBikeMegaBoostFX(_bikeTransform);
		ParticleSystem slammingFX = PrefabSingleton<GameSpecialFXManager>.Instance.AddSlamLinesFX(_target);
		ParticleSystem forceItemFX = null;

		bool crashed = false;

		while (i < len)
		{
			// Events are read in list order. Every event whose frame is at or before the current
			// one fires before the frame is drawn, so several events can fire in one step.
			while (eventIdx >= 0 && eventIdx < events.Count && events[eventIdx].Frame() <= i)
			{
				switch (events[eventIdx].EventType())
				{
					case ReplayEvent.Type.overdriveStart:
						megaBoostFX.Play();
						PrefabSingleton<GameSoundManager>.Instance.StartOverdriveSound();
						break;
					case ReplayEvent.Type.overdriveStop:
						megaBoostFX.Stop();
						PrefabSingleton<GameSoundManager>.Instance.StopOverdriveSound();
						break;
					case ReplayEvent.Type.slamStart:
						slammingFX.Play();
						PrefabSingleton<GameSoundManager>.Instance.PlaySlamming();
						break;
					case ReplayEvent.Type.slamEnd:
						slammingFX.Stop();
						PrefabSingleton<GameSoundManager>.Instance.StopSlamming();
						break;
					case ReplayEvent.Type.forceItemStart:
						// After a crash, effects attach to the rider target instead of the bike.
						forceItemFX = PrefabSingleton<GameSpecialFXManager>.Instance.AddAccelLinesFX(crashed ? _target : _bikeTransform);
						forceItemFX.Play();
						PrefabSingleton<GameSoundManager>.Instance.PlayAccelSound();
						break;
					case ReplayEvent.Type.forceItemStop:
						if (forceItemFX != null)
						{
							forceItemFX.Stop();
							forceItemFX = null;
						}
						break;
					case ReplayEvent.Type.mineItem:
						Vector3 pos = crashed ? _target.position : _bikeTransform.position;
						pos += new Vector3(1f, -0.5f, 0f);
						AutoSingleton<ExplosionManager>.Instance.Explode(pos, true, true, true);
						break;
					case ReplayEvent.Type.crash:
						crashed = true;
						megaBoostFX.Stop();
						PrefabSingleton<GameSoundManager>.Instance.StopOverdriveSound();
						AutoSingleton<ExplosionManager>.Instance.Explode(_bikeTransform.position, true, true, false);
						break;
				}
				eventIdx++;
			}

			if (megaBoostFX.isPlaying)
				megaBoostFX.transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
			if (slammingFX.isPlaying)
				slammingFX.transform.rotation = Quaternion.identity;
			if (forceItemFX != null)
				if (forceItemFX.isPlaying)
					forceItemFX.transform.localRotation = Quaternion.identity;

			// At a rate of 30, each frame lasts 1/30 s, so frame 3 spans startingTime + 0.0667 to
			// startingTime + 0.1.
			float prevFrametime = startingTime + (i - 1) * invRate;
			float frameTime = startingTime + i * invRate;

			//Loop until frame is over
			while (time < frameTime)
			{
				// InverseLerp clamps, so t stays within 0 to 1 across the frame.
				float t = Mathf.InverseLerp(prevFrametime, frameTime, time);

				float prevBikeX = _bikeTransform.position.x;
				foreach (Transform trans in _samples.Keys)
				{
					List<ReplayFrame> samples = _samples[trans];
					ReplayFrame prevFrame = samples[i - 1];
					ReplayFrame frame = samples[i];

					Vector2 prevPosition = prevFrame.Position();
					Quaternion prevRotation = prevFrame.Rotation();

					Vector2 position = frame.Position();
					Quaternion rotation = frame.Rotation();

					Vector2 p = Vector2.Lerp(prevPosition, position, t);
					Quaternion r = Quaternion.Lerp(prevRotation, rotation, t);

					// Only x and y come from the sample, so each transform keeps its own z, such
					// as the zOffset lane.
					trans.position = new Vector3(p.x, p.y, trans.position.z);
					trans.rotation = r;
				}
				if (_wheels.Count > 0)
				{
					float dx = _bikeTransform.position.x - prevBikeX;
					foreach (Transform wheel in _wheels)
					{
						// dx times the inverse circumference gives turns, and times -360 gives
						// degrees. For example, dx = 0.314 with a radius of 0.5 is 0.1 turn, which
						// gives -36 degrees.
						wheel.Rotate(0, 0, dx * _invWheelCircumference * -360f);
					}
				}
				// Once the target's x, rounded up, reaches _distance, the flag call repeats every
				// step; a _distance of 0 disables it.
				int d = Mathf.CeilToInt(_target.position.x);
				if (_distance > 0 && d >= _distance)
				{
					AutoSingleton<GroundManager>.Instance.ShowOpponentFlag();
				}
				yield return null;
				time += Time.deltaTime;
			}
			i++;
		}
		IsOver = true;
	}
}
