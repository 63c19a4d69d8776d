using UnityEngine;

/// <summary>
/// Plays the menu's sound effects.
/// </summary>
public class GameSoundManager : PrefabSingleton<GameSoundManager>
{
	private AudioSource _audio;

	private void Awake()
	{
		_audio = gameObject.AddComponent<AudioSource>();
		RefreshVolume();
	}

	public void RefreshVolume()
	{
		_audio.volume = AutoSingleton<PersistenceManager>.Instance.SoundsVolume;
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
}
