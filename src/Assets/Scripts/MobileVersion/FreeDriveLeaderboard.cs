/*
 * Holds three integer scores, high jump, long jump and ring, each starting at zero.
 */
using UnityEngine;

public class FreeDriveLeaderboard {
	public int highJumpScore = 0;
	public int longJumpScore = 0;
	public int ringScore = 0;
}
