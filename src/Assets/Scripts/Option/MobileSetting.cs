/*
 * At start, allows keyboard autorotation only toward the orientation set in
 * CurrentPlatformSetting, stops the screen from dimming, and locks the screen to that same
 * orientation.
 */
using UnityEngine;

public class MobileSetting : MonoBehaviour
{
	void Start() {
		iPhoneKeyboard.autorotateToPortrait = (CurrentPlatformSetting.screenOrientation == ScreenOrientation.Portrait);
		iPhoneKeyboard.autorotateToPortraitUpsideDown = (CurrentPlatformSetting.screenOrientation == ScreenOrientation.PortraitUpsideDown);
		iPhoneKeyboard.autorotateToLandscapeLeft = (CurrentPlatformSetting.screenOrientation == ScreenOrientation.LandscapeLeft);
		iPhoneKeyboard.autorotateToLandscapeRight = (CurrentPlatformSetting.screenOrientation == ScreenOrientation.LandscapeRight);
		iPhoneSettings.screenCanDarken = false;	
		Screen.orientation = CurrentPlatformSetting.screenOrientation;

	}
}
