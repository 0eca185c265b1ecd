/*
 * Holds per-track tuning numbers set in the inspector, with no logic.
 */
using UnityEngine;

public class TrackProperty : MonoBehaviour {
	
	public int baseValue = 100;
	public float trackDifficulty = 1;
	public int bestTime = 60;
	public int totalLaps = 3;
}
