/*
 * Plays clips loaded from Resources on one of two AudioSources that are set from outside. Awake
 * stores the instance that the static PlaySound uses, and each volume is scaled by
 * GameRunningData's soundVolume.
 */
using UnityEngine;

/// <summary>Plays sounds and music, each on its AudioSource.</summary>
public class AudioManager : MonoBehaviour
{
	public const string StarFilePath = "Sound/Star";
	public const string OpenFilePath = "Sound/Open";
	public const string warningFilePath = "Sound/Warning";
	public const string ExtraRewardFilePath = "Music/ExtraReward";

	public static AudioManager Instance;
	public AudioSource soundSource;
	public AudioSource musicSource;

	void Awake ()
	{
		Instance = this;
	}

	public static void PlaySound (string path, float volume, int count)
	{
		Instance.Play (Instance.soundSource, path, volume);
	}

	public void PlayMusic (string path, int loop)
	{
		Play (musicSource, path, 1);
	}

	private void Play (AudioSource source, string path, float volume)
	{
		// Loading a new clip replaces whatever the source was playing.
		source.clip = Resources.Load<AudioClip> (path);
		source.volume = volume * GameRunningData.Instance.soundVolume;
		source.Play ();
	}
}
