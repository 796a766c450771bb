using UnityEngine;

/// <summary>
/// Sound and music volumes, kept in PlayerPrefs; both stay 0 until the first launch turns them on.
/// Effect clips play through the AudioSource beside it on the SingletonHub.
/// </summary>
public class AudioManager : MonoBehaviour {

	public static float SoundVolume
	{
		get { return PlayerPrefs.GetFloat("SoundVolume", 0); }
		private set { PlayerPrefs.SetFloat("SoundVolume", value); }
	}

	public static float MusicVolume
	{
		get { return PlayerPrefs.GetFloat("MusicVolume", 0); }
		private set { PlayerPrefs.SetFloat("MusicVolume", value); }
	}

	public static void ToggleSound()
	{
		SoundVolume = SoundVolume > 0 ? 0 : 1;
	}

	public static void ToggleMusic()
	{
		MusicVolume = MusicVolume > 0 ? 0 : 1;
	}

	public static void PlayEffect(AudioSource source)
	{
		if (SoundVolume > 0)
		{
			source.volume = SoundVolume;
			source.Play();
		}
	}

	public static void PlayEffect(AudioClip clip, float volume)
	{
		if (SoundVolume > 0)
			SingletonHub.Instance.GetComponent<AudioSource>().PlayOneShot(clip, volume * SoundVolume);
	}
}
