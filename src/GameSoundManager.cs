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
	}

	/// <summary>
	/// The XP sound rises in pitch with the level it counts toward.
	/// </summary>
	public void PlayXPGainSound(int level)
	{
		_audio.pitch = 1f + 0.05f * level;
		_audio.PlayOneShot(Resources.Load("Sounds/xpGain") as AudioClip);
	}

	public void PlayLevelUpSound()
	{
		_audio.pitch = 1f;
		_audio.PlayOneShot(Resources.Load("Sounds/levelUp") as AudioClip);
	}
}
