/*
 * Stores the screen size at start and sets the shared dimensionRatio to 1 for 960-pixel widths and
 * 0.5 for 480; any other width leaves it as it was.
 */
using UnityEngine;

public class ResolutionControl : MonoBehaviour 
{
	public static float dimensionRatio = 1;
	public int screenWidth;
	public int screenHeight;

	void Start() 
	{
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	
		if (Screen.width == 960)
			dimensionRatio = 1.0f;
	
		if (Screen.width == 480)
			dimensionRatio = 0.5f;
	}
}
