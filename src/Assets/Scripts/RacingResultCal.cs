/*
 * Turns a track result into rewards. Money is baseValue × (1 + min(1, bestTime/resultTime) + level
 * ratio), where the level ratio is getPlayerLevel() / getPlayerLevelMax(); experience is half of
 * that, and both are truncated to int. For base 100, best time 60, result time 120 and ratio 0:
 * money 150, experience 75.
 */
using UnityEngine;

public class RacingResultCal : MonoBehaviour
{	
	public static int getExp(TrackProperty trackProperty, float resultTime)
	{
		MainClass mainClass = MainClass.sharedInstance;
		
		return (int)((trackProperty.baseValue * (1 + Mathf.Min(1, trackProperty.bestTime / resultTime) + mainClass.getPlayerLevel() / mainClass.getPlayerLevelMax())) / 2);
	}
	
	public static int getMoney(TrackProperty trackProperty, float resultTime)
	{
		MainClass mainClass = MainClass.sharedInstance;
		
		return (int)((trackProperty.baseValue * (1 + Mathf.Min(1, trackProperty.bestTime / resultTime) + mainClass.getPlayerLevel() / mainClass.getPlayerLevelMax())));
	}
}
