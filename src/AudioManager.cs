using UnityEngine;

/// <summary>
/// Background music and sound effects through the AudioSource on this object: PlayBgm plays one
/// of bgmClips_ (0 : battle, 1 : menus and result), StopBgm stops it, PlaySound plays one of
/// soundClips_ over it. The sound option mutes or stops that same source (audio), which silences
/// both.
/// </summary>
public class AudioManager : MonoBehaviour {

	public AudioClip[] bgmClips_;
	public AudioClip[] soundClips_;

	private AudioSource audioSource_;

	/// <summary>
	/// The music source, made on first use, since the option screen reaches it from its own Awake.
	/// </summary>
	public AudioSource audio
	{
		get
		{
			if (audioSource_ == null)
			{
				audioSource_ = GetComponent<AudioSource>();
				if (audioSource_ == null)
				{
					audioSource_ = gameObject.AddComponent<AudioSource>();
				}
			}
			return audioSource_;
		}
	}

	public void PlayBgm(int index)
	{
		if (index < 0 || index >= bgmClips_.Length)
		{
			return;
		}

		audio.clip = bgmClips_[index];
		audio.Play();
	}

	public void StopBgm()
	{
		audio.Stop();
	}

	public void PlaySound(int index)
	{
		if (index < 0 || index >= soundClips_.Length)
		{
			return;
		}

		audio.PlayOneShot(soundClips_[index]);
	}
}
