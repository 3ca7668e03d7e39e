using UnityEngine;

/// <summary>
/// Plays one-shot sounds on the AudioSource of its object.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
	public static AudioManager Manager;

	/// <summary>
	/// Set by the settings; menus that fade the music back in leave it off while this is true.
	/// </summary>
	public static bool MusicMuted;

	private AudioSource m_Source;

	private void Awake()
	{
		Manager = this;
		m_Source = GetComponent<AudioSource>();
	}

	public void PlaySound(AudioClip clip)
	{
		if (clip == null)
		{
			return;
		}
		m_Source.clip = clip;
		m_Source.Play();
	}
}
