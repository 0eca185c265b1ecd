using System;
using UnityEngine;

// Photos of the screen for the camera roll. This build has no screen to capture and no camera roll: the picture is
// taken as nothing, nothing is written, and the saved event follows at once.
public static class ScreenshotManager
{
	public static event Action ScreenshotManager_OnScreenshotSaved;

	public static void TakeScreenshot()
	{
		if (ScreenshotManager_OnScreenshotSaved != null) {
			ScreenshotManager_OnScreenshotSaved();
		}
	}
}
