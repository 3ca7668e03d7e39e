using UnityEngine;

/// <summary>
/// The game's sounds. One-shot sounds go through AudioManager; the game-over timer loops on its own
/// source and the music plays on the music source.
/// </summary>
public class GameAudioController : MonoBehaviour
{
	public static GameAudioController Instance;

	public AudioClip WaterSplash;
	public AudioClip MenuBongoTry;
	public AudioClip AdCoin;
	public AudioClip MenuForward;
	public AudioClip MenuBack;
	public AudioClip CardWhoosh;
	public AudioClip CardFlipPop;
	public AudioClip HighScoreSting;
	public AudioClip HelmetEquip;
	public AudioClip GameOverTimer;
	public AudioClip StandardUIClick;
	public AudioClip BackUIClick;
	public AudioClip Dodge;
	public AudioClip CoinPickup;
	public AudioClip CarSkid;
	public AudioClip Music;

	public AudioSource GameOverTimerSource;
	public AudioSource MusicSource;

	private void Awake()
	{
		Instance = this;
	}

	private static void PlayOneShot(AudioClip clip)
	{
		AudioManager.Manager.PlaySound(clip);
	}

	public static void PlayMenuForward()
	{
		PlayOneShot(Instance.MenuForward);
	}

	public static void PlayMenuBack()
	{
		PlayOneShot(Instance.MenuBack);
	}

	public static void PlayCardWhoosh()
	{
		PlayOneShot(Instance.CardWhoosh);
	}

	public static void PlayCardFlipPop()
	{
		PlayOneShot(Instance.CardFlipPop);
	}

	public static void PlayHighScoreSting()
	{
		PlayOneShot(Instance.HighScoreSting);
	}

	public static void PlayHelmetEquip()
	{
		PlayOneShot(Instance.HelmetEquip);
	}

	public static void PlayStandardUIClick()
	{
		PlayOneShot(Instance.StandardUIClick);
	}

	public static void PlayBackUIClick()
	{
		PlayOneShot(Instance.BackUIClick);
	}

	public static void PlayDodge()
	{
		PlayOneShot(Instance.Dodge);
	}

	/// <summary>
	/// The flag is not used.
	/// </summary>
	public static void PlayCoin(bool flag)
	{
		PlayOneShot(Instance.CoinPickup);
	}

	public static void PlayCarSkid()
	{
		PlayOneShot(Instance.CarSkid);
	}

	/// <summary>
	/// Loops until StopGameOverTimer.
	/// </summary>
	public static void PlayGameOverTimer()
	{
		AudioSource source = Instance.GameOverTimerSource;
		source.clip = Instance.GameOverTimer;
		source.loop = true;
		source.Play();
	}

	public static void StopGameOverTimer()
	{
		Instance.GameOverTimerSource.Stop();
	}

	/// <summary>
	/// Starts the music loop unless it is already playing.
	/// </summary>
	public static void ResumeMusic()
	{
		AudioSource source = Instance.MusicSource;
		if (!source.isPlaying)
		{
			source.clip = Instance.Music;
			source.loop = true;
			source.Play();
		}
	}

	public static void SetVolume(float volume)
	{
		Instance.MusicSource.volume = volume;
	}
}
