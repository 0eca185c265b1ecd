// Stand-in for Unity's AudioSource, AudioListener and AudioClip (UnityEngine): plain state, no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AudioListener : Behaviour { }

	// A blank sound (Resources.Load makes these: the sounds are missing).
	public class AudioClip : Object { }
}
