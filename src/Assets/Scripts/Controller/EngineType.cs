using UnityEngine;

// Index into DefaultAudioInfo.defaultCarTypeAudioInfo (0..2).
public enum EngineType
{
	/// <summary>
	/// Ints 0..2 are cast to this enum, so order and count must stay fixed.
	/// </summary>
	Standard,
	Sport,
	Heavy
}
