/*
 * Adds its own AudioSource on Awake and sets its volume from the saved music setting; each Play
 * method loads one clip from Resources and replaces what was playing. A new saved volume takes
 * effect only when RefreshVolume runs again.
 */
using UnityEngine;

/// <summary>
/// Plays the game's music at the volume the player chose.
/// </summary>
public class MusicManager : PrefabSingleton<MusicManager>
{
	private AudioSource _audio;

	private void Awake()
	{
		_audio = gameObject.AddComponent<AudioSource>();
		RefreshVolume();
	}

	public void RefreshVolume()
	{
		_audio.volume = AutoSingleton<PersistenceManager>.Instance.MusicVolume;
	}

	public void PlayTitleMusic()
	{
		_audio.clip = Resources.Load("Music/title") as AudioClip;
		_audio.Play();
	}

	public void PlaySoloGameMusic()
	{
		_audio.clip = Resources.Load("Music/soloGame") as AudioClip;
		_audio.Play();
	}

	public void PlayMultiGameMusic()
	{
		_audio.clip = Resources.Load("Music/multiGame") as AudioClip;
		_audio.Play();
	}
}
