using UnityEngine;

// The race scene's car sounds, on the object named "CarEffectData".
public class CarEffectData : MonoBehaviour
{
	/// <summary>
	/// CarAudioController loops engineSound and skidSound on separate sources.
	/// </summary>
	public AudioClip engineSound;
	public AudioClip skidSound;
	public AudioClip brakeSound;
	public AudioClip turboSound;
}
