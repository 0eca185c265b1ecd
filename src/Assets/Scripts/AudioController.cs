/*
 * Keeps one AudioController that survives scene loads and owns two AudioSources: a looping one for
 * music and one for short sounds. Clips are loaded from Resources by index, and playback checks
 * two switches that are read from and written to PlayerPrefs. Most static methods go through
 * GetAudioController, which creates the object on first use. Car engines and skids are played on
 * the caller's own AudioSource, but they still follow the sound switch.
 */
using UnityEngine;

// Music and sound effects, with the player's music / sound switches (kept in PlayerPrefs).
// Clips are Resources: MusicPath + index and SoundPath + index.
public class AudioController : MonoBehaviour
{
	public static class Musics
	{
		public const int music_title = 0;
	}

	public static class Sound
	{
		public const int Click = 0;
		public const int PurchaseItem = 1;
		public const int LevelUp = 3;
		public const int MarketingPlansEnd = 4;
	}

	public static string MusicPath = "audio/music/";
	public static string SoundPath = "audio/sound/";

	/// <summary>
	/// Set by Awake and by GetAudioController. Any later AudioController's Awake replaces it.
	/// </summary>
	private static AudioController _instance;

	public bool isSoundOn = true;
	public bool isMusicOn = true;

	private AudioSource _musicSource;
	private AudioSource _soundSource;
	private int _currentMusic = -1;

	/// <summary>
	/// AddComponent runs Awake at once, so both sources exist before the new instance is returned.
	/// </summary>
	public static AudioController GetAudioController()
	{
		if (_instance == null) {
			GameObject go = new GameObject("AudioController");
			DontDestroyOnLoad(go);
			_instance = go.AddComponent<AudioController>();
		}
		return _instance;
	}

	void Awake()
	{
		_instance = this;
		// The default of 1 turns both switches on for a player who has no saved prefs.
		isMusicOn = PlayerPrefs.GetInt("isMusicOn", 1) == 1;
		isSoundOn = PlayerPrefs.GetInt("isSoundOn", 1) == 1;
		_musicSource = gameObject.AddComponent<AudioSource>();
		_musicSource.loop = true;
		_soundSource = gameObject.AddComponent<AudioSource>();
	}

	public static void ToggleMusic()
	{
		AudioController ac = GetAudioController();
		ac.isMusicOn = !ac.isMusicOn;
		PlayerPrefs.SetInt("isMusicOn", ac.isMusicOn ? 1 : 0);
		// Turning music back on replays the loaded clip only if a track is current. -1 marks that
		// none is.
		if (!ac.isMusicOn) {
			ac._musicSource.Stop();
		} else if (ac._currentMusic != -1) {
			ac._musicSource.Play();
		}
	}

	public static void ToggleSound()
	{
		AudioController ac = GetAudioController();
		ac.isSoundOn = !ac.isSoundOn;
		// Only stores the switch. Sounds already playing go on, and later PlayOneShot calls check
		// it.
		PlayerPrefs.SetInt("isSoundOn", ac.isSoundOn ? 1 : 0);
	}

	// The same music goes on playing from one scene to the next.
	public static void PlayMusic(int musicIndex)
	{
		AudioController ac = GetAudioController();
		// The same index returns early, so a scene that asks for the current track doesn't restart
		// it.
		if (ac._currentMusic == musicIndex) return;

		ac._currentMusic = musicIndex;
		// For example, index 0 loads "audio/music/0". The clip is assigned even while music is
		// off, so a later ToggleMusic can start it.
		ac._musicSource.clip = Resources.Load(MusicPath + musicIndex) as AudioClip;
		if (ac.isMusicOn) {
			ac._musicSource.Play();
		}
	}

	public static void StopMusic()
	{
		AudioController ac = GetAudioController();
		ac._currentMusic = -1;
		ac._musicSource.Stop();
	}

	// A looping effect on its own source (a car's engine or skid): follows the sound switch.
	public static void PlayMusic(AudioSource source, AudioClip clip)
	{
		// Returns early when this clip is already playing, so repeated calls don't restart the
		// loop.
		if (source.isPlaying && source.clip == clip) return;

		source.clip = clip;
		if (GetAudioController().isSoundOn) {
			source.Play();
		}
	}

	public static void StopMusic(AudioSource source)
	{
		source.Stop();
	}

	public static void PlayOneShot(int soundIndex)
	{
		// For example, Sound.LevelUp loads "audio/sound/3". A clip that fails to load becomes null
		// and is dropped by the check below.
		PlayOneShot(Resources.Load(SoundPath + soundIndex) as AudioClip, 1f);
	}

	public static void PlayOneShot(AudioClip clip)
	{
		PlayOneShot(clip, 1f);
	}

	public static void PlayOneShot(AudioClip clip, float volume)
	{
		AudioController ac = GetAudioController();
		if (ac.isSoundOn && clip != null) {
			ac._soundSource.PlayOneShot(clip, volume);
		}
	}
}
