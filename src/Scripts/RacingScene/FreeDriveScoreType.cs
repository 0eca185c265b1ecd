using UnityEngine;

// Names are PlayerPrefs keys ("highestScore_" + name) and the online score type.
public enum FreeDriveScoreType
{
	highJumpScore,
	longJumpScore,
	ringScore,
	FreeDriveScoreType_HeightPoint
}
