/*
 * Plays effects through four AudioSources it adds to its own GameObject. One source is shared by
 * every one-shot clip, and three are dedicated to loops, so each loop can be stopped on its own
 * without cutting other sounds. Clips are loaded from Resources by path on every call.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sound effects.
/// </summary>
public class GameSoundManager : PrefabSingleton<GameSoundManager>
{
	private AudioSource _audio;
	private AudioSource _slamming;
	private AudioSource _overdrive;
	private AudioSource _looping;

	private void Awake()
	{
		_audio = gameObject.AddComponent<AudioSource>();
		_slamming = gameObject.AddComponent<AudioSource>();
		_overdrive = gameObject.AddComponent<AudioSource>();
		_looping = gameObject.AddComponent<AudioSource>();
		// Runs after the four sources exist, because it writes their volumes. Call it again
		// whenever SoundsVolume changes, since the sources keep the last value.
		RefreshVolume();
	}

	public void RefreshVolume()
	{
		_audio.volume = AutoSingleton<PersistenceManager>.Instance.SoundsVolume;
		_slamming.volume = _audio.volume;
		_overdrive.volume = _audio.volume;
		_looping.volume = _audio.volume;
	}

	public void PlayXPGainSound(int level)
	{
		_audio.PlayOneShot(Resources.Load("Sounds/xpGain") as AudioClip);
	}

	public void PlayButtonSound()
	{
		_audio.PlayOneShot(Resources.Load("Sounds/button") as AudioClip);
	}

	public void PlayLevelUpSound()
	{
		_audio.PlayOneShot(Resources.Load("Sounds/levelUp") as AudioClip);
	}

	public void PlayExplosionSound(bool mine)
	{
		_audio.PlayOneShot(Resources.Load(mine ? "Sounds/mine" : "Sounds/explosion") as AudioClip);
	}

	public void PlaySlamming()
	{
		Loop(_slamming, "Sounds/slamming");
	}

	public void StopSlamming()
	{
		_slamming.Stop();
	}

	public void StartOverdriveSound()
	{
		Loop(_overdrive, "Sounds/overdrive");
	}

	public void StopOverdriveSound()
	{
		_overdrive.Stop();
	}

	public void PlayAccelSound()
	{
		_audio.PlayOneShot(Resources.Load("Sounds/accel") as AudioClip);
	}

	private void Loop(AudioSource source, string clip)
	{
		// Assigning the clip and calling Play restarts the source, so starting a loop that is
		// already playing begins it again.
		source.clip = Resources.Load(clip) as AudioClip;
		source.loop = true;
		source.Play();
	}

	public enum LoopingSound
	{
		Beep
	}

	public void PlayStampSound()
	{
		_audio.PlayOneShot(Resources.Load("Sounds/stamp") as AudioClip);
	}

	public void StartLoopingSound(LoopingSound sound)
	{
		// The path comes from the enum name in lower case, so Beep loads Sounds/beep. One source
		// serves every such sound, so starting another replaces the current one.
		Loop(_looping, "Sounds/" + sound.ToString().ToLower());
	}

	public void StopLoopingSound()
	{
		_looping.Stop();
	}
}
