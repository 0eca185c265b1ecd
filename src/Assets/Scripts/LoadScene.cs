using UnityEngine;

// Opens scenes; listeners hear LoadLevelStart before the scene goes (the new one opens at the end of the frame).
public static class LoadScene
{
	public delegate void LoadLevelStartHandler();
	public static event LoadLevelStartHandler LoadLevelStart;

	public static void LoadLevel(string levelName)
	{
		if (LoadLevelStart != null) {
			LoadLevelStart();
		}
		Application.LoadLevel(levelName);
	}

	// The fades of the device build have no part here: the scene changes without them.
	public static void FadeInTransition(float duration = 0.5f)
	{
	}

	public static void FadeOutTransition(float duration = 0.5f)
	{
	}
}
