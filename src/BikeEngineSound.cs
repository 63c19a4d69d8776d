/*
 * Plays the engine: a start clip once, then a looping clip whose pitch follows speed and boost and
 * whose volume follows pause and the sound setting. A crash silences it. Awake reads the bike's
 * config, so BikeController must have set Bike before this component is added.
 */
using System.Collections;
using UnityEngine;

public class BikeEngineSound : MonoBehaviour
{
	private AudioClip _soundEngineStart;
	private AudioClip _soundEngineLoop;
	private float _invMaxSpeed;
	private float _setupVolume;
	private BikeController _bike;
	private BikeBoost _bikeBoost;
	private AudioSource _audio;
	
	public void Awake()
	{
		_audio = gameObject.AddComponent<AudioSource>();
		
		_bike = GetComponent<BikeController>();
		GameEvents.CrashEvent += OnCrash;
		_bikeBoost = GetComponent<BikeBoost>();
		
		BikeCategory category = _bike.Bike.BikeConfig.Category;
		
		string startAsset = string.Empty;
		string loopAsset = string.Empty;
		
		switch (category)
		{
			case BikeCategory.scooter:
				startAsset = "ScooterEngineStart";
				loopAsset = "ScooterEngineLoop";
				break;
			case BikeCategory.motocross:
				startAsset = "MotocrossEngineStart";
				loopAsset = "MotocrossEngineLoop";
				break;
			case BikeCategory.touring:
				startAsset = "TouringEngineStart";
				loopAsset = "TouringEngineLoop";
				break;
			case BikeCategory.speed:
				startAsset = "SpeedEngineStart";
				loopAsset = "SpeedEngineLoop";
				break;
			// Unlisted categories fall back to the scooter clips.
			default:
				startAsset = "ScooterEngineStart";
				loopAsset = "ScooterEngineLoop";
				break;
		}
		
		_soundEngineStart = Resources.Load(startAsset) as AudioClip;
		_soundEngineLoop = Resources.Load(loopAsset) as AudioClip;
	}
	
	private void Start()
	{
		_setupVolume = 0.1f;
		// The reciprocal lets pitch be a multiply each frame. It uses the config's MaxSpeed, which
		// leaves out the paint-job bonus that BikeSettings adds.
		_invMaxSpeed = 1f / _bike.Bike.BikeConfig.MaxSpeed;
		StartCoroutine (PlayCR());
	}
	
	IEnumerator PlayCR()
	{
		_audio.clip = _soundEngineStart;
		_audio.volume = _setupVolume * AutoSingleton<PersistenceManager>.Instance.SoundsVolume;
		_audio.pitch = 1f;
		_audio.loop = false;
		_audio.Play();
		
		while (_audio.isPlaying)
		{
			yield return null;
		}

		_audio.clip = _soundEngineLoop;
		// The loop starts at half setup volume; UpdateVolume then eases it toward the target.
		_audio.volume = _setupVolume * 0.5f;
		_audio.loop = true;
		_audio.Play();
		
		while (true)
		{
			UpdateLoopPitch();
			UpdateVolume();
			yield return null;
		}
	}
	
	private void UpdateLoopPitch()
	{
		float speed = _bike.Velocity.magnitude;
		float desiredPitch = Mathf.Clamp(speed * _invMaxSpeed, 0f, 1f);
		
		if (_bikeBoost.IsMegaBoosting())
		{
			desiredPitch = 1.25f;
		}
		else if (_bikeBoost.IsBoosting())
		{
			desiredPitch = 1f;
		}
		
		// The target pitch is 0.7 plus the normalised speed: half of max speed gives 1.2, boost
		// pins 1.7 and mega boost 1.95. The current pitch moves a speed-dependent fraction of the
		// gap each frame.
		_audio.pitch = Mathf.Lerp(_audio.pitch, 0.7f + desiredPitch, 10f * Time.deltaTime);
	}
	
	private void UpdateVolume()
	{
		bool paused = AutoSingleton<PauseManager>.Instance.IsPaused();
		float desiredVolume = (paused) ? 0f : _setupVolume * AutoSingleton<PersistenceManager>.Instance.SoundsVolume;
		// When paused, volume fades toward 0 by a fixed 5% of the gap per frame, whatever the
		// frame time.
		_audio.volume = Mathf.Lerp(_audio.volume, desiredVolume, paused ? 0.05f : Time.deltaTime);
	}
	
	private void OnCrash()
	{
		// Stops the engine for good: a crash during the start clip would otherwise start the loop.
		StopAllCoroutines();
		_audio.Stop();
		_audio.volume = 0f;
	}

	private void OnDisable()
	{
		GameEvents.CrashEvent -= OnCrash;
	}
}
