using UnityEngine;

// Sits on an AudioSource of the prefab "prefab/audio/AudioSourceControl" and sets it up.
public class AudioSourceController : MonoBehaviour
{
	/// <summary>
	/// Must be assigned before any setter runs; CarAudioController sets it from this same
	/// GameObject.
	/// </summary>
	public AudioSource audioSource;

	public void setClip(AudioClip clip)
	{
		audioSource.clip = clip;
	}

	public void setLoop(bool loop)
	{
		audioSource.loop = loop;
	}

	public void setVolume(float volume)
	{
		audioSource.volume = volume;
	}

	public void setPitch(float pitch)
	{
		audioSource.pitch = pitch;
	}
}
